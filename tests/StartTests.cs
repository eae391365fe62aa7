/*
 * Checks the first start, the main scene's load of new and saved player data, and language
 * picking, each on fresh PlayerPrefs. A second Start in a test reads back what the first one
 * stored, so the language selector is skipped once a language is saved.
 */
using System;
using System.IO;
using l10n;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void FirstStartPicksEnglishAndOpensTheIntro()
    {
        Start();
        // show prints the scene, and the language selector lists the languages by their own names.
        string shown = Play("show");
        Assert.Contains("Čeština", shown);
        Assert.Contains("Türkçe", shown);
        Play("click EN", "click BttnStart");
        var c = Controller.Instance;
        Assert.True(c.ScreenIntro.gameObject.activeSelf);
        // After Start only the intro screen is active.
        foreach (var s in new[] { c.ScreenSplash, c.ScreenSettings, c.ScreenDomainSummary, c.ScreenTopics, c.ScreenTopicSummary, c.ScreenSteps, c.ScreenRoadmap })
            Assert.False(s.gameObject.activeSelf, s.name);
        Assert.Equal("Type your name", Find<Text>("txt_name_prompt").text);
        Assert.Equal("Welcome. Type your name and choose a picture.", Find<Text>("txt_intro_1").text);

        // The language is now stored, so no selector opens and Start is enabled at once.
        Start();
        Assert.Null(Find("LanguageSelector(Clone)"));
        Assert.True(Find<Button>("BttnStart").interactable);
    }

    [Fact]
    public void MainSceneMakesANewPlayerOrLoadsTheSavedOne()
    {
        Start();
        // A new player is written as this exact default JSON.
        Assert.Equal("{\"PlayerName\":\"\",\"SetupValid\":false,\"IntroProgress\":0,\"SavedPathways\":[]}", PlayerPrefs.GetString("PlayerData"));
        Assert.True(Controller.Instance.Background.activeSelf);

        // Prefs are filled before Start so the main scene loads a saved player, a 3×2 PNG picture
        // and English.
        PlayerPrefs.SetString("PlayerData", "{\"PlayerName\":\"Ana\",\"SetupValid\":true,\"IntroProgress\":9,\"SavedPathways\":[{\"PathwayName\":9,\"L10nName\":\"family\",\"Completed\":true}]}");
        var picture = new System.Drawing.Bitmap(3, 2);
        var png = new MemoryStream();
        picture.Save(png, System.Drawing.Imaging.ImageFormat.Png);
        PlayerPrefs.SetString("PlayerPicture", Convert.ToBase64String(png.ToArray()));
        PlayerPrefs.SetString("ActiveLanguage", "en");
        Start();
        Assert.Equal("Ana", Controller.PlayerData.PlayerName);
        Assert.Equal(9, Controller.PlayerData.IntroProgress);
        Assert.True(Controller.IsPathwayComplete(PathwayEnum.Family));
        Assert.Equal(3, Controller.PlayerData.PlayerPicture.width);
        Assert.Equal(2, Controller.PlayerData.PlayerPicture.height);
        Assert.Equal("Start", Find<Text>("txt_start").text);
        Assert.True(ScreenBase.activeView is ScreenSplash);
    }

    [Fact]
    public void PickedLanguageIsStoredShownAndCanBePickedAgain()
    {
        Start();
        // Start stays disabled until a language is picked.
        Assert.False(Find<Button>("BttnStart").interactable);
        // Picking a language stores its code, retranslates the labels and closes the selector.
        Play("click CS");
        Assert.Equal("cs", PlayerPrefs.GetString("ActiveLanguage"));
        Assert.Equal("Začít", Find<Text>("txt_start").text);
        Assert.Equal("Jazyk", Find<Text>("txt_language").text);
        Assert.Equal("Pathways", Find<Text>("app_title").text);
        Assert.Null(Find("LanguageSelector(Clone)"));
        Assert.True(Find<Button>("BttnStart").interactable);

        // BttnLang reopens the selector under whichever screen it was clicked from.
        Play("click BttnLang");
        Assert.NotNull(Find("ScreenSplash/LanguageSelector(Clone)"));
        Play("click IT");
        Assert.Equal("Inizia", Find<Text>("txt_start").text);
        Play("click BttnStart", "type PlayerNameInput Ana", "click SettingsBttn", "click ScreenSettings/BttnLang");
        Assert.NotNull(Find("ScreenSettings/LanguageSelector(Clone)"));
        // Quit is disabled while the selector is open over settings and enabled again after a
        // pick.
        Assert.False(Find<Button>("BttnQuit").interactable);
        Play("click EN");
        Assert.Equal("Settings", Find<Text>("txt_settings").text);
        Assert.True(Find<Button>("BttnQuit").interactable);
    }
}
