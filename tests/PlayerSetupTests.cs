/*
 * Checks name entry, the avatar dialog and the intro walk, each test on its own fresh PlayerPrefs
 * file from Game. A second Start in the same test reads the same file back, which is how the saved
 * picture and the intro progress are seen again. AnswerDialog answers the native open dialog with
 * xdotool while the click that opens it is still running.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerSetupTests : Game
{
    [Fact]
    public void NameIsSavedAndAnEmptyNameIsNot()
    {
        Start();
        // An empty name keeps the input open, leaves SettingsBttn disabled and shows no Next.
        Play("click EN", "click BttnStart", "type PlayerNameInput");
        Assert.NotNull(Find("PlayerNameInput"));
        Assert.False(ScreenIntro.Instance.PlayerPicture.SettingsBttn.interactable);
        Assert.Null(Find("ScreenIntro/NextBttn"));

        // A non-empty name is saved to PlayerData, and the input gives way to the PlayerName
        // label.
        Play("type PlayerNameInput Ana");
        Assert.Equal("Ana", JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData")).PlayerName);
        Assert.Equal("Ana", Find<Text>("PlayerName").text);
        Assert.Null(Find("PlayerNameInput"));

        // Clicking the label reopens the input; an empty entry there keeps the saved name and the
        // label unchanged.
        Play("click PlayerName", "type PlayerNameInput");
        Assert.Equal("Ana", JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData")).PlayerName);
        Assert.Equal("Ana", Find<Text>("PlayerName").text);
    }

    [Fact]
    public void AvatarDialogLoadsAPictureThatComesBackNextStart()
    {
        string file = Path.Combine(Dir, "me.jpg");
        // A 5×4 JPEG in the test's temp folder, so the loaded size can be checked.
        new System.Drawing.Bitmap(5, 4).Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
        Start();
        Play("click EN", "click BttnStart");
        var picture = ScreenIntro.Instance.PlayerPicture;

        Play("click PlayerMask");
        // Escape cancels the dialog: the picture stays the silhouette texture, the avatar dialog
        // closes and no PlayerPicture key is written.
        AnswerDialog("Open", null, () => Play("click LoadAvatar"));
        Assert.Same(picture.ImSilhouette.texture, picture.PlayerRawImage.texture);
        Assert.Null(Find("AvatarDialog(Clone)"));
        Assert.False(PlayerPrefs.HasKey("PlayerPicture"));

        Play("click PlayerMask");
        // Answering with the file's path loads it at 5×4.
        AnswerDialog("Open", file, () => Play("click LoadAvatar"));
        Assert.Equal(5, picture.PlayerRawImage.texture.width);
        Assert.Equal(4, picture.PlayerRawImage.texture.height);
        Assert.Null(Find("AvatarDialog(Clone)"));

        Play("click PlayerMask", "click Cancel");
        Assert.Null(Find("AvatarDialog(Clone)"));
        // Standard output is captured because MakeAvatar prints an OpenURL line instead of opening
        // a browser.
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        Play("click PlayerMask", "click MakeAvatar");
        Console.SetOut(stdout);
        Assert.Equal("OpenURL http://avatarmaker.com", output.ToString().Trim());
        Assert.Null(Find("AvatarDialog(Clone)"));

        // DefaultAvatar shows the default texture; typing the name then marks the setup valid.
        Play("click PlayerMask", "click DefaultAvatar", "type PlayerNameInput Ana");
        Assert.Same(picture.ImDefault.texture, picture.PlayerRawImage.texture);
        Assert.True(Controller.PlayerData.SetupValid);

        // After a restart the stored PlayerPicture still decodes to the 5-pixel-wide loaded file,
        // not the default chosen later.
        Start();
        var kept = new Texture2D(1, 1);
        Assert.True(kept.LoadImage(Convert.FromBase64String(PlayerPrefs.GetString("PlayerPicture"))));
        Assert.Equal(5, kept.width);
        Assert.Equal(5, Controller.PlayerData.PlayerPicture.width);
    }

    [Fact]
    public void IntroWalksItsPartsAndSendsAReturningPlayerStraightOn()
    {
        Start();
        Play("click EN", "click BttnStart");
        Assert.Null(Find("ScreenIntro/NextBttn"));
        // Each Next hides the current intro part and shows the next one.
        Play("type PlayerNameInput Ana", "click NextBttn");
        Assert.NotNull(Find("Intro2"));
        Assert.Null(Find("Intro1"));
        Play("click NextBttn");
        Assert.NotNull(Find("Intro3"));
        Play("click NextBttn");
        // The phase part labels phase 0 and shows its description; Next moves to the next phase's
        // description, and clicking a phase jumps back to its own.
        Assert.Equal("Preparation", Find<Text>("Phase0/txt_phase_0").text);
        Assert.NotNull(Find("Phase0Desc"));
        Play("click NextBttn");
        Assert.NotNull(Find("Phase1Desc"));
        Assert.Null(Find("Phase0Desc"));
        Play("click Phase0");
        Assert.NotNull(Find("Phase0Desc"));
        Assert.Null(Find("Phase1Desc"));
        // After five more clicks the intro is still open with no phase description left; one more
        // reaches the domain summary and saves IntroProgress as 9.
        for (int i = 0; i < 5; i++) Play("click NextBttn");
        Assert.Null(Find("Phase4Desc"));
        Assert.True(ScreenBase.activeView is ScreenIntro);
        Play("click NextBttn");
        Assert.True(ScreenBase.activeView is ScreenDomainSummary);
        Assert.Equal(9, JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("PlayerData")).IntroProgress);

        // On a restart the language is already stored, so with progress 9 one Next after the name
        // goes straight to the summary.
        Start();
        Play("click BttnStart", "type PlayerNameInput Ana", "click ScreenIntro/NextBttn");
        Assert.True(ScreenBase.activeView is ScreenDomainSummary);
    }
}
