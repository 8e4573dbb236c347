using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SPAC;
using Xunit;

/// <summary>
///     The LTC commands as RunSATask runs them: ltcCMD, then response, against a SPACSA connected
///     to the SDK stand-in with the sample template opened.
/// </summary>
public class LTCCommandTests
{
    private readonly SPACSettings ss = new SPACSettings();

    private static SPACSA ConnectedSA()
    {
        SPACSA sa = new SPACSA();
        Assert.True(sa.ConnectToSA());
        Assert.True(sa.OpenSATemplateFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleTemplate.txt")));
        return sa;
    }

    private async Task<string> Run(LTCCommand com, string msg, SPACSA sa)
    {
        await com.ltcCMD(msg, ss, sa);
        return com.response;
    }

    [Fact]
    public async Task StatIsInitUntilTheInstrumentRunsAndCmdWithoutItIsLNC()
    {
        SPACSA sa = ConnectedSA();
        Assert.Equal("INIT", await Run(new LTCCommand_STAT(), "?STAT", sa));
        Assert.Equal("LNC", await Run(new LTCCommand_CMD(), "!CMD EXE M1M3", sa));

        ss.iip.runInSimulation = true;
        Assert.True(sa.StartInstrumentInterface(ss));
        Assert.Equal("R", await Run(new LTCCommand_STAT(), "?STAT", sa));
    }

    [Fact]
    public async Task LstaIsLoffThenLon()
    {
        SPACSA sa = ConnectedSA();
        LTCCommand_LSTA lsta = new LTCCommand_LSTA();
        Assert.Equal("LOFF", await Run(lsta, "?LSTA", sa));

        ss.iip.runInSimulation = true;
        sa.StartInstrumentInterface(ss);
        Assert.Equal("LON", await Run(lsta, "?LSTA", sa));
    }

    [Fact]
    public async Task ClerIsAnErrorWithoutSAReadyWithTheInstrumentAndBusyWhileAPlanRuns()
    {
        Assert.Equal("ERR -300", await Run(new LTCCommand_CLER(), "!CLER", new SPACSA()));

        SPACSA sa = ConnectedSA();
        ss.iip.runInSimulation = true;
        sa.StartInstrumentInterface(ss);
        Assert.Equal("R", await Run(new LTCCommand_CLER(), "!CLER", sa));

        // the stand-in's last step reads as still executing, as SA's does while a measurement plan runs
        typeof(SpatialAnalyzerSDK.SpatialAnalyzerSDKClass).GetField("stepResult", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sa, (int)SPACSA.MPStatus.InProgress);
        Assert.Equal("EMP", await Run(new LTCCommand_CLER(), "!CLER", sa));
    }

    [Fact]
    public async Task PosReportsTheFrameOfTheMeasuredGroupOnly()
    {
        SPACSA sa = ConnectedSA();
        ss.iip.runInSimulation = true;
        await Run(new LTCCommand_CMD(), "!CMD EXE M1M3", sa);

        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // FrameM1M3 of the template: turned by Rx 12.5, Ry -30.25, Rz 145.75 and moved
            Assert.Equal("POS: M1M3 1250.125 -375.500 2210.875 12.500 -30.250 145.750", await Run(new LTCCommand_POS(), "?POS M1M3", sa));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
        Assert.Equal("POS: NotFound", await Run(new LTCCommand_POS(), "?POS M2", sa));
    }

    [Fact]
    public async Task OnlyTheM1M3GroupMovesTheInstrument()
    {
        SPACSA sa = ConnectedSA();
        ss.iip.runInSimulation = true;
        LTCCommand_CMD cmd = new LTCCommand_CMD();
        StringWriter steps = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(steps);
        try
        {
            await Run(cmd, "!CMD EXE M1M3", sa);
            await Run(cmd, "!CMD EXE M2", sa);
        }
        finally
        {
            Console.SetOut(stdout);
        }

        string[] fitsAndMoves = steps.ToString().Split('\n')
            .Where(l => l.StartsWith("Best Fit Transformation") || l.StartsWith("Transform Instrument by Delta"))
            .Select(l => l.Substring(0, l.IndexOf(" ("))).ToArray();
        Assert.Equal(new[] { "Best Fit Transformation - Group to Group", "Transform Instrument by Delta", "Best Fit Transformation - Group to Group" }, fitsAndMoves);
    }
}
