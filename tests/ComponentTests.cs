/*
 * Xunit tests drive the game's components and check what they print, where their objects end up
 * and what they return. Output swaps Console.Out or Console.Error for a StringWriter while an
 * action runs, then puts the old writer back even if the action throws. The pointer tests go
 * through EventSystem, which sends each event to the nearest object that handles it. The drag test
 * calls DragTrash's handlers directly with its own event data.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class ComponentTests : Game
{
    /// <summary>
    /// Only one stream is captured per call: errors picks standard error, otherwise standard
    /// output.
    /// </summary>
    static string Output(Action act, bool errors = false)
    {
        var output = new StringWriter();
        TextWriter saved = errors ? Console.Error : Console.Out;
        if (errors) Console.SetError(output); else Console.SetOut(output);
        try { act(); }
        finally { if (errors) Console.SetError(saved); else Console.SetOut(saved); }
        return output.ToString();
    }

    [Fact]
    public void WebLinksInATextAreOpenedAndOthersOnlyLogged()
    {
        var go = new GameObject("Links");
        var text = go.AddComponent<TextPic>();
        go.AddComponent<HrefManager>();
        text.text = "See <a href=https://example.org/help>help</a>.";
        // The expected text is what Application.OpenURL prints, so the click on the link must
        // reach the web-opening path.
        Assert.Equal("OpenURL https://example.org/help", Output(() => EventSystem.Click(go)).Trim());
        text.text = "Write <a href=\"mailto:team@example.org\">us</a>.";
        string log = null;
        // The inner Output captures standard error into log while the outer one captures standard
        // output. The mailto link must therefore print nothing and only log its message.
        Assert.Equal("", Output(() => log = Output(() => EventSystem.Click(go), true)));
        Assert.Contains("Not a web link!", log);
        UnityEngine.Object.DestroyImmediate(go);
    }

    [Fact]
    public void FileDialogsReturnThePathOrNothing()
    {
        string file = Path.Combine(Dir, "notes.txt");
        File.WriteAllText(file, "x");
        Assert.Equal(file, AnswerDialog("Open", file, () => OpenWindowsFile.OpenDialog(Environment.SpecialFolder.UserProfile)));
        // With null as the answer, the image dialog is expected to return an empty string, not
        // null.
        Assert.Equal("", AnswerDialog("Open", null, () => OpenWindowsFile.OpenImageDialog(Environment.SpecialFolder.UserProfile)));
    }

    [Fact]
    public void TrashIconFollowsTheDragAndGoesBack()
    {
        StartNamed();
        var screen = ScreenBase.activeView.gameObject;
        var bin = new GameObject("Bin");
        bin.transform.SetParent(screen.transform);
        bin.transform.localPosition = new Vector2(100, 50);
        var icon = new GameObject("TrashIcon");
        icon.transform.SetParent(bin.transform);
        // The bin's 100 plus the icon's 5 gives the x of 105 that the end of the drag must
        // restore.
        icon.transform.localPosition = new Vector2(5, 5);
        icon.AddComponent<CanvasGroup>();
        icon.AddComponent<DragTrash>();

        EventSystem.Enter(icon);
        Assert.Equal(0.35f, icon.transform.localScale.x, 3);
        EventSystem.Exit(icon);
        Assert.Equal(0.3f, icon.transform.localScale.x, 3);

        var trash = icon.GetComponent<DragTrash>();
        var e = new PointerEventData { position = new Vector2(-300, 200) };
        // OnBeginDrag must move the icon under the screen, at the pointer's x of -300, and turn
        // off blocksRaycasts on its group.
        trash.OnBeginDrag(e);
        Assert.Same(screen.transform, icon.transform.parent);
        Assert.Equal(-300f, icon.transform.position.x);
        Assert.False(icon.GetComponent<CanvasGroup>().blocksRaycasts);
        trash.OnDrag(new PointerEventData { position = new Vector2(10, 20) });
        Assert.Equal(20f, icon.transform.position.y);
        // OnEndDrag gets the begin event again, still at -300, yet must put the icon back in the
        // bin at x 105.
        trash.OnEndDrag(e);
        Assert.Same(bin.transform, icon.transform.parent);
        Assert.Equal(105f, icon.transform.position.x);
        Assert.True(icon.GetComponent<CanvasGroup>().blocksRaycasts);

        EventSystem.Enter(icon);
        // After a drag, entering is expected to leave the scale at 0.3 rather than raise it to
        // 0.35.
        Assert.Equal(0.3f, icon.transform.localScale.x, 3);
    }

    [Fact]
    public void ExternalProgramNeedsWindowsAndItsFailureIsLogged()
    {
        // The test passes only if the failure is logged with its Win32Exception type name; a
        // thrown exception would fail the test.
        string log = Output(Run.ExternalProg, true);
        Assert.Contains("Win32Exception", log);
    }
}
