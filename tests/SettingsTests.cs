/*
 * Covers the settings screen (back, reset with confirmation, quit), the help panel on each screen,
 * and Escape in a separate player process fed commands on standard input. While a dialog or panel
 * is open, the screen's own buttons are checked to be disabled.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Game
{
    [Fact]
    public void SettingsGoBackResetOnConfirmationAndQuit()
    {
        Start();
        // Settings opens from the intro, and BttnBack returns to it.
        Play("click EN", "click BttnStart", "type PlayerNameInput Ana", "click SettingsBttn");
        Assert.True(ScreenBase.activeView is ScreenSettings);
        Play("click BttnBack");
        Assert.True(ScreenBase.activeView is ScreenIntro);

        // Reset asks for confirmation and disables Back; No closes the dialog, keeps the player
        // and enables Back again.
        Play("type PlayerNameInput Ana", "click SettingsBttn", "click BttnReset");
        Assert.Equal("Start again as a new player? Everything saved so far is lost.", Find<Text>("MessageText").text);
        Assert.Equal("No", Find<Text>("BttnNo/Label").text);
        Assert.False(Find<Button>("BttnBack").interactable);
        Play("click BttnNo");
        Assert.Null(Find("ConfirmationDialog(Clone)"));
        Assert.Equal("Ana", Controller.PlayerData.PlayerName);
        Assert.True(Find<Button>("BttnBack").interactable);

        // Yes clears the name both in memory and in PlayerPrefs and returns to the splash.
        Play("click BttnReset", "click BttnYes");
        Assert.True(ScreenBase.activeView is ScreenSplash);
        Assert.Equal("", Controller.PlayerData.PlayerName);
        Assert.Equal("", JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData")).PlayerName);

        Play("click BttnStart", "type PlayerNameInput Bo", "click SettingsBttn", "click BttnQuit");
        // Quitting raises Engine's QuitRequested flag.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void HelpShowsTheScreensTextsAndTurnsItsButtonsOff()
    {
        StartNamed();
        // Help shows the current screen's text and disables its buttons until it is closed.
        Play("click HelpBttn");
        Assert.Equal("Choose a domain to sort its topics.", Find<Text>("InfoPanel/HelpText0").text);
        Assert.False(Find<Button>("BackBttn").interactable);
        Play("click CloseBttn");
        Assert.Null(Find("InfoPanel"));
        Assert.True(Find<Button>("BackBttn").interactable);

        Sort("family", true, false, true);
        Play("click ScreenTopicSummary/HelpBttn");
        Assert.Equal("Click a topic to write its steps.", Find<Text>("HelpText3").text);
        Assert.False(Find<Button>("NextBttn").interactable);
        Play("click CloseBttn", "click TI_family_contact", "click HelpBttn");
        Assert.Equal("OK locks a step; click it to change it again.", Find<Text>("HelpText2").text);
        Play("click CloseBttn", "click ScreenSteps/NextBttn", "click HelpBttn");
        Assert.Equal("Save the roadmap as a PDF report.", Find<Text>("HelpText2").text);
        Assert.False(Find<Button>("PDFBttn").interactable);
        Play("click CloseBttn");
        Assert.True(Find<Button>("PDFBttn").interactable);

        // Once a domain is done, the summary's help text changes to mention the roadmap.
        Play("click ScreenRoadmap/BackBttn", "click ScreenSteps/BackBttn", "click ScreenTopicSummary/BackBttn", "click HelpBttn");
        Assert.Equal("Choose another domain, or go on to your roadmap once a domain is done.", Find<Text>("HelpText0").text);
        Play("click CloseBttn", "click DTI_domain_health", "click HelpBttn");
        Assert.Equal("Drag it to Drop if it does not.", Find<Text>("HelpText2").text);
    }

    [Fact]
    public void EscapeEndsTheGame()
    {
        // Runs player.exe under mono with the test's PlayerPrefs file, so it starts as a fresh
        // player.
        var start = new ProcessStartInfo("mono", Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "player.exe"))
        {
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        start.EnvironmentVariables["PLAYERPREFS_FILE"] = Path.Combine(Dir, "prefs.json");
        var game = Process.Start(start);
        // Escape has to end the process with exit code 0 before the show command can print the
        // splash screen.
        game.StandardInput.Write("click EN\nkey escape\nshow\n");
        string shown = game.StandardOutput.ReadToEnd();
        game.StandardError.ReadToEnd();
        game.WaitForExit();
        Assert.Equal(0, game.ExitCode);
        Assert.DoesNotContain("ScreenSplash", shown);
    }
}
