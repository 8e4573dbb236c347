/*
 * Stand-in for SpatialAnalyzer (SA), the host program of SA's SDK, which this machine can't have.
 * SPAC only looks for SA's process by its name and starts it when it isn't running; SA's state lives
 * in the SDK stand-in (stubs/SpatialAnalyzerSDK). So this program only waits. It lets go of the
 * standard streams of whoever started it, so that it holds none of their pipes open while it waits.
 */
#include <fcntl.h>
#include <unistd.h>

int main(void)
{
    int devNull = open("/dev/null", O_RDWR);
    dup2(devNull, 0);
    dup2(devNull, 1);
    dup2(devNull, 2);
    setsid();
    for (;;)
    {
        pause();
    }
}
