/*
 * Starts SPAC.exe under mono in a fresh temp folder holding a copied template and a
 * BinaryFormatter-serialized settings file, then checks its TCP replies on loopback. The port
 * comes from a listener bound to port 0 and then released. Two clients connect one after the
 * other, and the process is killed in finally whether the asserts pass or not.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using SPAC;
using Xunit;

/// <summary>
///     SPAC as a user starts it: the built SPAC.exe under mono, in a folder with its settings file
///     and a template, answering LTC clients on the port of the settings.
/// </summary>
public class StartTests
{
    /// <summary>
    /// Sends the message with no line ending added and returns the first reply line, waiting at
    /// most the stream's ReadTimeout.
    /// </summary>
    private static string Ask(StreamReader reader, NetworkStream stream, string msg)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(msg);
        stream.Write(bytes, 0, bytes.Length);
        return reader.ReadLine();
    }

    /// <summary>
    /// Retries every half second while the connection is refused, giving the process time to start
    /// listening; after one minute the filter fails and the SocketException reaches the test.
    /// </summary>
    private static TcpClient Connect(int port, Stopwatch sinceStart)
    {
        while (true)
        {
            try
            {
                return new TcpClient("127.0.0.1", port);
            }
            catch (SocketException) when (sinceStart.Elapsed < TimeSpan.FromMinutes(1))
            {
                Thread.Sleep(500);
            }
        }
    }

    [Fact]
    public void SpacStartsAndAnswersLTCClients()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleTemplate.txt"), Path.Combine(dir, "SampleTemplate.txt"));

        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        SPACSettings ss = new SPACSettings { port = ((IPEndPoint)free.LocalEndpoint).Port, TemplateFileName = "SampleTemplate.txt" };
        // Stopping frees the port for SPAC to bind, though another program could take it in
        // between.
        free.Stop();
        using (FileStream settingsFile = File.Create(Path.Combine(dir, ss.SettingsFileName)))
        {
            new BinaryFormatter().Serialize(settingsFile, ss);
        }

        // The temp folder is the working directory, where the settings and template files were
        // written under relative names.
        Process spac = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SPAC.exe") + "\"") { WorkingDirectory = dir, UseShellExecute = false });
        try
        {
            Stopwatch sinceStart = Stopwatch.StartNew();
            using (TcpClient client = Connect(ss.port, sinceStart))
            {
                NetworkStream stream = client.GetStream();
                // Thirty seconds, so a silent server fails the test instead of hanging it.
                stream.ReadTimeout = 30000;
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                Assert.Equal("INIT", Ask(reader, stream, "?STAT"));
                Assert.Equal("LOFF", Ask(reader, stream, "?LSTA"));
            }
            // a client that comes after one has left is served too
            using (TcpClient client = Connect(ss.port, sinceStart))
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 30000;
                Assert.Equal("INIT", Ask(new StreamReader(stream, Encoding.ASCII), stream, "?STAT"));
            }
        }
        finally
        {
            spac.Kill();
            spac.WaitForExit();
        }
    }
}
