using System.IO;
using Xunit;

public class ClientTests : ClientRun
{
    [Fact]
    public void StartingShowsTheLogInWindowWithItsVersion()
    {
        string screen = Run("wait 10", "show");
        Assert.Contains(Login + "/m_Version label=\"1.0.0.0\"", screen);
        Assert.Contains(Login + "/m_StartBtn", screen);
        Assert.DoesNotContain(Login + "/m_LoadAccountArea", screen);
        Assert.DoesNotContain("m_AccountAreaInput", screen);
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
        string screen = Run(LoggedIn(), "show");
        Assert.Contains(Main + "/m_Name label=\"Ash\"", screen);
        Assert.DoesNotContain(Login + "/m_CreateCharacterArea", screen);
        // The patrol heroes walk on the main screen.
        Assert.Contains("AdvantureArea/AdvantureHero(Clone)/m_Body sprite=\"h11006", screen);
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
