// The Unity player's part: starts scene 0, runs frames and takes typed taps and clicks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Start("game.prefs");
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
        Engine.Quit();
    }

    /// <summary>PlayerPrefs from the file (none: empty), the scenes registered, scene 0 loaded.</summary>
    public static void Start(string prefsFile)
    {
        PlayerPrefs.Open(prefsFile);
        Scenes.Register();
        Engine.Load(0);
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "tap" when words.Length > 2 && Number(words[1], out float x) && Number(words[2], out float y): Tap(x, y); break;
            case "click": Click(arg); break;
            case "wait" when Number(arg, out float seconds): Wait(seconds); break;
            case "show": foreach (string s in Show()) Console.WriteLine(s); break;
            case "where": Console.WriteLine(Where(arg)); break;
            case "level":
                if (int.TryParse(arg, out int index)) Application.LoadLevel(index); else Application.LoadLevel(arg);
                Engine.Frame();
                break;
            case "quit": return false;
            default: Console.WriteLine("commands: tap X Y, click NAME, wait S, show, where NAME, level N|NAME, quit"); break;
        }
        return true;
    }

    static bool Number(string s, out float n) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out n); }

    /// <summary>Button 0 pressed at a screen point (origin bottom left) for one frame.</summary>
    public static void Tap(float x, float y)
    {
        Engine.Tap(x, y);
        Engine.Frame();
    }

    /// <summary>An NGUI click: OnClick sent to the active object of that name, then a frame.</summary>
    public static void Click(string name)
    {
        GameObject target = Engine.Find(name);
        if (target == null) Console.WriteLine("no active object " + name);
        else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Engine.Frame();
    }

    /// <summary>Frames until that many unscaled seconds have passed.</summary>
    public static void Wait(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds - 0.0001f;
        while (Time.realtimeSinceStartup < end) Engine.Frame();
    }

    /// <summary>Each active, enabled label as NAME: text, then what OnGUI drew.</summary>
    public static IEnumerable<string> Show()
    {
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            UILabel label = o.GetComponent<UILabel>();
            if (label != null && label.enabled) yield return o.name + ": " + label.text;
        }
        foreach (string s in Engine.Gui) yield return "GUI: " + s;
    }

    public static string Where(string name)
    {
        GameObject o = Engine.Find(name) ?? Engine.Objects.FirstOrDefault(x => x.name == name);
        return o == null ? "no object " + name : name + ": " + o.transform.position + (o.activeInHierarchy ? " active" : " inactive");
    }
}
