using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using TELRELIN.Debug.Loggers;
using Xunit;

/// <summary>
/// The client as the program runs it: the start example in its own process (the game keeps its
/// tables and tasks in statics, once per process), typed lines on its standard input, the
/// game-server stand-in here. Each test has its own device: saved preferences, and a copy of the
/// Resources whose connection.xml points at free ports.
/// </summary>
public abstract class ClientRun : IDisposable
{
    protected const string Login = "GUICamera/Panel/MainScreenEx(Clone)/LoginWnd(Clone)";
    protected const string Main = "GUICamera/Panel/MainScreenEx(Clone)/MainScreen(Clone)";

    internal static readonly string Root = FindRoot(AppContext.BaseDirectory) ?? FindRoot(SourceFile());
    protected readonly string m_Device = Directory.CreateTempSubdirectory("device").FullName;
    /// <summary>
    /// What the client wrote to standard error: the engine's warnings and errors, exceptions included.
    /// </summary>
    protected readonly System.Text.StringBuilder m_Errors = new System.Text.StringBuilder();
    GameServer m_Server;
    Thread m_ServerThread;
    volatile bool m_Stop;

    /// <summary>
    /// The stand-ins of the tests that run side by side share the process-wide logger: it is set once.
    /// </summary>
    static ClientRun()
    {
        Logger.Instance.Initialize(new NetworkTests.ListTarget());
    }

    static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string p = "") { return p; }

    /// <summary>
    /// The checkout: above the test's output folder, or, built elsewhere (--artifacts-path), above this source file.
    /// </summary>
    static string FindRoot(string dir)
    {
        while (dir != null && !Directory.Exists(Path.Combine(dir, "002_TELRELIN", "Resources"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    protected ClientRun()
    {
        string from = Path.Combine(Root, "002_TELRELIN", "Resources");
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(m_Device, "002_TELRELIN", "Resources", Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        string connection = Path.Combine(m_Device, "002_TELRELIN", "Resources", "connection", "connection.xml");
        File.WriteAllText(connection, Regex.Replace(File.ReadAllText(connection), "port=\"\\d+\"", m => "port=\"" + FreePort() + "\""));
    }

    /// <summary>
    /// The stand-in with the shipped player, changed by edit (e.g. an account it already has).
    /// </summary>
    protected void StartServer(Action<JObject> edit = null)
    {
        JObject player = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "player.json")));
        if (edit != null) edit(player);
        string file = Path.Combine(m_Device, "player.json");
        File.WriteAllText(file, player.ToString());
        m_Server = GameServer.StartFromConnection(Path.Combine(m_Device, "002_TELRELIN", "Resources", "connection", "connection.xml"), file);
        m_ServerThread = new Thread(() =>
        {
            while (!m_Stop)
            {
                // A fault in the stand-in goes to m_Errors and fails the test, not the whole run.
                try { m_Server.Think(); }
                catch (Exception e) { lock (m_Errors) m_Errors.AppendLine("Server: " + e); }
                Thread.Sleep(5);
            }
        });
        m_ServerThread.Start();
    }

    /// <summary>
    /// The stand-in with a player that already has a character, and the client logged in to the main screen.
    /// </summary>
    protected string[] LoggedIn(Action<JObject> edit = null)
    {
        StartServer(p => { p["Account"] = "acc1"; p["SelfData"]["pName"] = "Ash"; if (edit != null) edit(p); });
        return new[] { "wait 5", "click " + Login + "/m_StartBtn", Until(Main + "/m_Name label=\"Ash\""), "wait 5" };
    }

    public void Dispose()
    {
        m_Stop = true;
        if (m_ServerThread != null) m_ServerThread.Join();
        if (m_Server != null) m_Server.Stop();
    }

    protected string Run(string[] before, params string[] lines)
    {
        return Run(before.Concat(lines).ToArray());
    }

    /// <summary>
    /// A line of the tests' own, not the device's: frames run until a "show" prints this text, for at most
    /// 20 seconds. What those shows print is left out of the run's output.
    /// </summary>
    protected static string Until(string text)
    {
        return UntilLine + text;
    }

    const string UntilLine = "until ";

    // Where the output of the lines typed so far ends: the device's answer to a click on no object.
    const string Fence = "click #fence";
    const string FenceAnswer = "no active object at #fence";

    /// <summary>
    /// Runs the start example with these lines typed in. The run fails its test when the client or the
    /// stand-in wrote an error or an exception, or when the client hasn't ended within a minute.
    /// </summary>
    protected string Run(params string[] lines)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "start.dll") + "\"");
        info.WorkingDirectory = m_Device;
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.Environment["TMPDIR"] = m_Device;
        using (Process start = Process.Start(info))
        using (BlockingCollection<string> printed = new BlockingCollection<string>())
        {
            System.Text.StringBuilder output = new System.Text.StringBuilder();
            start.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (m_Errors) m_Errors.AppendLine(e.Data); };
            start.OutputDataReceived += (s, e) => { if (e.Data != null) printed.Add(e.Data); else printed.CompleteAdding(); };
            start.BeginErrorReadLine();
            start.BeginOutputReadLine();
            foreach (string line in lines)
            {
                if (!line.StartsWith(UntilLine))
                {
                    start.StandardInput.WriteLine(line);
                    continue;
                }
                string text = line.Substring(UntilLine.Length);
                ReadToFence(start, printed, output);
                Stopwatch watch = Stopwatch.StartNew();
                while (!ReadToFence(start, printed, new System.Text.StringBuilder(), "wait 3", "show").Contains(text))
                {
                    Assert.True(watch.ElapsedMilliseconds < 20000, "no show printed " + text);
                }
            }
            start.StandardInput.Close();
            if (!start.WaitForExit(60000))
            {
                start.Kill(true);
                Assert.Fail("the client hasn't ended within a minute");
            }
            start.WaitForExit();
            foreach (string line in printed.GetConsumingEnumerable())
            {
                output.AppendLine(line);
            }
            lock (m_Errors) Assert.DoesNotMatch("(?m)^(Error|Server)|Exception", m_Errors.ToString());
            return output.ToString();
        }
    }

    /// <summary>
    /// Types these lines, then adds what the client prints up to the fence to output.
    /// </summary>
    static string ReadToFence(Process start, BlockingCollection<string> printed, System.Text.StringBuilder output, params string[] lines)
    {
        foreach (string line in lines)
        {
            start.StandardInput.WriteLine(line);
        }
        start.StandardInput.WriteLine(Fence);
        string next;
        while (printed.TryTake(out next, 60000) && next != FenceAnswer)
        {
            output.AppendLine(next);
        }
        return output.ToString();
    }
}
