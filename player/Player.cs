// The start: does the engine's part and no more. It registers the game's two scenes, loads "Init",
// runs frames, and turns typed commands, one a line, into a player's clicks and typing:
//   click PATH | hover PATH | leave PATH | drag PATH TARGET | type PATH TEXT | key escape | show | quit
// PATH is an active object's name, or names of it and its ancestors joined by '/'.
// The first argument, when given, is the page address (Application.absoluteURL).
using System;
using System.Linq;
using System.Text;
using PdfSharp.Fonts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static int Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : string.Empty);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Play(line);
            if (output.Length > 0) Console.Write(output);
        }
        return 0;
    }

    /// <summary>Starts the game at the Init scene, with the page address given.</summary>
    public static void Boot(string url)
    {
        if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new WindowsFonts();
        Application.absoluteURL = url;
        Engine.QuitRequested = false;
        Engine.Scenes["Init"] = Scenes.Init;
        Engine.Scenes["MainScene"] = Scenes.MainScene;
        SceneManager.LoadSceneAsync("Init");
        Settle();
    }

    /// <summary>Gives one command to the game, then runs frames until its animations have ended.</summary>
    public static string Play(string command)
    {
        string[] words = command.Trim().Split(new[] { ' ' }, 3);
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        if (words.Length > 1 && target == null && words[0] != "key") return "no such object: " + words[1] + "\n";
        switch (words[0])
        {
            case "show": return Show();
            case "quit": Engine.QuitRequested = true; return string.Empty;
            case "click": EventSystem.Click(target); break;
            case "hover": EventSystem.Enter(target); break;
            case "leave": EventSystem.Exit(target); break;
            case "key": Engine.Keys.Add(words[1] == "escape" ? KeyCode.Escape : KeyCode.None); break;
            case "drag":
                GameObject drop = words.Length > 2 ? Find(words[2]) : null;
                if (drop == null) return "no such object: " + (words.Length > 2 ? words[2] : string.Empty) + "\n";
                EventSystem.Drag(target, drop);
                break;
            case "type":
                var field = target.GetComponent<InputField>();
                if (field == null || !field.interactable) return words[1] + " takes no typing\n";
                field.text = words.Length > 2 ? words[2] : string.Empty;
                field.onEndEdit.Invoke(field.text);
                break;
            default: return "commands: click, hover, leave, drag, type, key escape, show, quit\n";
        }
        Settle();
        return string.Empty;
    }

    static void Settle()
    {
        for (int i = 0, calm = 0; i < 1000 && calm < 2 && !Engine.QuitRequested; i++)
        {
            Engine.RunFrame();
            calm = Engine.Busy ? 0 : calm + 1;
        }
    }

    /// <summary>The first active object, in the order of the hierarchy, whose name and ancestors fit the path.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        return Engine.Roots.ToArray().SelectMany(All).FirstOrDefault(go => Fits(go.transform, names, names.Length - 1));
    }

    static bool Fits(Transform t, string[] names, int i)
    {
        if (t.name != names[i]) return false;
        for (var parent = t.parent; i > 0 && parent != null; parent = parent.parent)
            if (Fits(parent, names, i - 1)) return true;
        return i == 0;
    }

    static System.Collections.Generic.IEnumerable<GameObject> All(GameObject go) => go.activeInHierarchy
        ? new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(t => All(t.gameObject)))
        : Enumerable.Empty<GameObject>();

    /// <summary>Each active object, indented under its parent, with its text and whether it can be used.</summary>
    public static string Show()
    {
        var text = new StringBuilder();
        foreach (var go in Engine.Roots.ToArray().SelectMany(All))
        {
            int depth = 0;
            for (var t = go.transform.parent; t != null; t = t.parent) depth++;
            text.Append(' ', depth * 2).Append(go.name);
            var label = go.GetComponent<Text>();
            if (label != null && label.enabled) text.Append(": ").Append(label.text);
            var field = go.GetComponent<InputField>();
            if (field != null) text.Append(" [").Append(field.text).Append(field.interactable ? "] (input)" : "] (input, off)");
            var button = go.GetComponent<Button>();
            if (button != null) text.Append(button.interactable ? " (button)" : " (button, off)");
            text.AppendLine();
        }
        return text.ToString();
    }
}
