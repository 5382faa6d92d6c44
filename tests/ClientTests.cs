using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using TELRELIN.Debug.Loggers;
using Xunit;

/// <summary>
/// The client as the program runs it: the start example in its own process (the game keeps its
/// tables and tasks in statics, once per process), typed lines on its standard input, the
/// game-server stand-in here.
/// </summary>
public class ClientTests : IDisposable
{
    const string Login = "GUICamera/Panel/MainScreenEx(Clone)/LoginWnd(Clone)";
    const string Main = "GUICamera/Panel/MainScreenEx(Clone)/MainScreen(Clone)";

    static readonly string s_Root = FindRoot(AppContext.BaseDirectory);
    readonly string m_Device = Directory.CreateTempSubdirectory("device").FullName;
    GameServer m_Server;
    Thread m_ServerThread;
    volatile bool m_Stop;

    static string FindRoot(string dir)
    {
        while (!Directory.Exists(Path.Combine(dir, "002_TELRELIN", "Resources"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>
    /// The stand-in with the shipped player, changed by edit (e.g. an account it already has).
    /// </summary>
    void StartServer(Action<JObject> edit = null)
    {
        JObject player = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "player.json")));
        if (edit != null) edit(player);
        string file = Path.Combine(m_Device, "player.json");
        File.WriteAllText(file, player.ToString());
        Logger.Instance.Initialize(new NetworkTests.ListTarget());
        m_Server = GameServer.StartFromConnection(Path.Combine(s_Root, "002_TELRELIN", "Resources", "connection", "connection.xml"), file);
        m_ServerThread = new Thread(() => { while (!m_Stop) { m_Server.Think(); Thread.Sleep(5); } });
        m_ServerThread.Start();
    }

    public void Dispose()
    {
        m_Stop = true;
        if (m_ServerThread != null) m_ServerThread.Join();
        if (m_Server != null) m_Server.Stop();
    }

    /// <summary>
    /// Runs the start example with these lines typed in, one device (its saved preferences) per test.
    /// </summary>
    string Run(params string[] lines)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "start.dll") + "\"");
        info.WorkingDirectory = s_Root;
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.Environment["TMPDIR"] = m_Device;
        using (Process start = Process.Start(info))
        {
            foreach (string line in lines) start.StandardInput.WriteLine(line);
            start.StandardInput.Close();
            string output = start.StandardOutput.ReadToEnd();
            Assert.True(start.WaitForExit(60000));
            return output;
        }
    }

    [Fact]
    public void StartingShowsTheLogInWindowWithItsVersion()
    {
        string screen = Run("wait 10", "show");
        Assert.Contains(Login + "/m_Version label=\"1.0.0.0\"", screen);
        Assert.Contains(Login + "/m_StartBtn", screen);
    }

    [Fact]
    public void NewPlayerCreatesACharacterAndReachesTheMainScreen()
    {
        StartServer();
        string screen = Run("wait 10", "click " + Login + "/m_StartBtn", "wait 60",
            "type " + Login + "/m_PlayerNameInput Ash", "click " + Login + "/m_DecideNameBtn", "wait 90", "show");
        Assert.Contains(Main + "/m_Name label=\"Ash\"", screen);
        Assert.Contains(Main + "/m_Level label=\"1\"", screen);
        Assert.Contains(Main + "/m_Gold label=\"5000\"", screen);
        Assert.Contains(Main + "/m_AP label=\"21/21\"", screen);
        Assert.DoesNotContain(Login, screen);
    }

    [Fact]
    public void ExistingPlayerGoesStraightToTheMainScreen()
    {
        StartServer(p => { p["Account"] = "acc1"; p["SelfData"]["pName"] = "Ash"; });
        string screen = Run("wait 10", "click " + Login + "/m_StartBtn", "wait 90", "show");
        Assert.Contains(Main + "/m_Name label=\"Ash\"", screen);
        Assert.DoesNotContain(Login + "/m_CreateCharacterArea", screen);
    }

    [Fact]
    public void EmptyNameGivesItsTipAndStaysOnTheCreateCharacterArea()
    {
        StartServer();
        string screen = Run("wait 10", "click " + Login + "/m_StartBtn", "wait 60",
            "click " + Login + "/m_DecideNameBtn", "wait 5", "show");
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 30\"", screen);
        Assert.Contains(Login + "/m_CreateCharacterArea", screen);
        Assert.DoesNotContain(Main, screen);
    }

    [Fact]
    public void RefusedLogInShowsItsTipAndReturnsToTheTitle()
    {
        StartServer(p => p["Account"] = "acc1");
        Directory.CreateDirectory(Path.Combine(m_Device, "UnityEngineStandIn"));
        File.WriteAllText(Path.Combine(m_Device, "UnityEngineStandIn", "PlayerPrefs.txt"), "AccountToken\tsomeone-else\n");
        string screen = Run("wait 10", "click " + Login + "/m_StartBtn", "wait 90", "show");
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 6\"", screen);
        Assert.Contains(Login + "/m_LoginArea", screen);
        Assert.DoesNotContain("Loading(Clone)", screen);
    }
}
