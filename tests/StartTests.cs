using l10n;
using UnityEngine;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void FirstStartPicksEnglishAndOpensTheIntro()
    {
        Start();
        string shown = Play("show");
        Assert.Contains("Čeština", shown);
        Assert.Contains("Türkçe", shown);
        Play("click EN", "click BttnStart");
        var c = Controller.Instance;
        Assert.True(c.ScreenIntro.gameObject.activeSelf);
        foreach (var s in new[] { c.ScreenSplash, c.ScreenSettings, c.ScreenDomainSummary, c.ScreenTopics, c.ScreenTopicSummary, c.ScreenSteps, c.ScreenRoadmap })
            Assert.False(s.gameObject.activeSelf, s.name);
        Assert.Equal("Type your name", Find<UnityEngine.UI.Text>("txt_name_prompt").text);
        Assert.Equal("Welcome. Type your name and choose a picture.", Find<UnityEngine.UI.Text>("txt_intro_1").text);
    }
}
