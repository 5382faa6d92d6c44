/*
 * Covers starting and logging in: the title with its version, a new player creating a character,
 * an existing account going straight to the main screen, the empty-name tip, and a refused token
 * followed by an account-and-password login. Tests that need the server call StartServer or
 * LoggedIn before Run. The first test starts none and checks only the client's own title screen.
 */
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
        Assert.DoesNotContain("m_PlayerNameInput", screen);
    }

    [Fact]
    public void NewPlayerCreatesACharacterAndReachesTheMainScreen()
    {
        // The shipped player is used unedited; unlike LoggedIn, no account or name is set, so the
        // start button leads to the create-character area.
        StartServer();
        string screen = Run("wait 10", "click " + Login + "/m_StartBtn", Until(Login + "/m_CreateCharacterArea/m_PlayerNameInput"),
            "type " + Login + "/m_CreateCharacterArea/m_PlayerNameInput Ash", "click " + Login + "/m_CreateCharacterArea/m_DecideNameBtn",
            Until(Main + "/m_Name label=\"Ash\""), "wait 5", "show");
        Assert.Contains(Main + "/m_Name label=\"Ash\"", screen);
        Assert.Contains(Main + "/m_Level label=\"1\"", screen);
        Assert.Contains(Main + "/m_Gold label=\"5000\"", screen);
        Assert.Contains(Main + "/m_AP label=\"21/21\"", screen);
        // No login path is left in the printed tree once the main screen is reached.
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
        string screen = Run("wait 10", "click " + Login + "/m_StartBtn", Until(Login + "/m_CreateCharacterArea/m_PlayerNameInput"),
            "click " + Login + "/m_CreateCharacterArea/m_DecideNameBtn", "wait 5", "show");
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 30\"", screen);
        Assert.Contains(Login + "/m_CreateCharacterArea", screen);
        // The main screen being absent shows the tip came from the name check, not from a finished
        // login.
        Assert.DoesNotContain(Main, screen);
    }

    [Fact]
    public void RefusedLogInShowsItsTipAndReturnsToTheTitleThenTheLoadAccountAreaLogsIn()
    {
        StartServer(p => { p["Account"] = "acc1"; p["SelfData"]["pName"] = "Ash"; });
        Directory.CreateDirectory(Path.Combine(m_Device, "UnityEngineStandIn"));
        // The client reads saved preferences from the device folder as tab-separated key and value
        // lines, so it sends this token instead of the server's acc1 and is refused.
        File.WriteAllText(Path.Combine(m_Device, "UnityEngineStandIn", "PlayerPrefs.txt"), "AccountToken\tsomeone-else\n");
        string area = Login + "/m_LoadAccountArea";
        // Output from the polls inside Until is dropped, so the show after the tip is the first
        // print kept.
        string screen = Run("wait 5", "click " + Login + "/m_StartBtn", Until("TipWnd(Clone)/m_Text label=\"Text 6\""), "wait 5", "show",
            "click " + Login + "/m_LoadAccountBtn", "type " + area + "/m_AccountAreaInput 10001", "type " + area + "/m_PasswordAreaInput abcdef",
            "click " + area + "/m_YesBtn", Until(Main + "/m_Name label=\"Ash\""), "show");
        // shows[0] is the print after the refusal and shows[1] is the one after the account-area
        // login.
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 6\"", shows[0]);
        Assert.Contains(Login + "/m_LoginArea", shows[0]);
        Assert.DoesNotContain("Loading(Clone)", shows[0]);
        // The second try is sent on a fresh connection and reaches the main screen.
        Assert.Contains(Main + "/m_Name label=\"Ash\"", shows[1]);
    }
}
