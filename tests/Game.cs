// The tests' one helper: starts the game as the start does, on fresh PlayerPrefs, and plays commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "pathways-test-" + Guid.NewGuid().ToString("N"));

    protected Game()
    {
        Directory.CreateDirectory(Dir);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Dir, "prefs.json"));
    }

    public void Dispose() => Directory.Delete(Dir, true);

    /// <summary>Starts the game from the Init scene; unless told, no server answers.</summary>
    protected static void Start(string url = "") => Player.Boot(url);

    /// <summary>Plays the commands; returns what the last one printed.</summary>
    protected static string Play(params string[] commands)
    {
        string output = null;
        foreach (string command in commands) output = Player.Play(command);
        return output;
    }

    protected static GameObject Find(string path) => Player.Find(path);
    protected static T Find<T>(string path) => Player.Find(path).GetComponent<T>();

    /// <summary>A new player with a name, past the language and the intro, on the domain summary.</summary>
    protected static void StartNamed(string name = "Ana")
    {
        Start();
        Play("click EN", "click BttnStart", "type PlayerNameInput " + name);
        for (int i = 0; i < 9; i++) Play("click ScreenIntro/NextBttn");
    }

    /// <summary>Sorts a domain's topics from the domain summary: each kept (File) or not (Trash), the "additional" one last.</summary>
    protected static void Sort(string domain, params bool[] keep)
    {
        Play("click DTI_domain_" + domain, "click GeneralClick");
        foreach (bool k in keep) Play("drag " + Find("Draggable").transform.GetChild(0).name + (k ? " File" : " Trash"));
    }

    /// <summary>Runs the call that opens the file dialog titled so (a window of that title already there is not it) and,
    /// under Xvfb, answers the dialog while the call runs: the path typed and Return, or Escape when null; again every
    /// 10 s until the call returns, as a slow dialog misses keys. Returns what the call returned.</summary>
    protected static string AnswerDialog(string title, string path, Func<string> open)
    {
        string search = "search --onlyvisible --maxdepth 1 --name \"^" + title + "$\"";
        string[] before = Xdotool(search).Split('\n');
        var done = new ManualResetEvent(false);
        var answer = new Thread(() =>
        {
            string window = null;
            for (int ms = 0; !done.WaitOne(200); ms += 200)
                if (window == null) { window = Xdotool(search).Split('\n').Except(before).FirstOrDefault(w => w.Length > 0); ms = 0; }
                else if (ms % 10000 == 1000)
                {
                    Xdotool("windowfocus --sync " + window);
                    Xdotool(path == null ? "key Escape" : "key ctrl+a type --delay 20 " + path);
                    if (path != null) Xdotool("key Return");
                }
        }) { IsBackground = true };
        answer.Start();
        try { return open(); }
        finally { done.Set(); answer.Join(); }
    }

    static string Xdotool(string args)
    {
        var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output.Trim();
    }
}
