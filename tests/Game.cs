using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a new process would: statics as at launch, empty PlayerPrefs, the menu loaded.</summary>
public static class Game
{
    static List<(FieldInfo field, object value)> launch;

    public static void Start()
    {
        if (launch == null)
            launch = new[] { typeof(Fish).Assembly, typeof(Engine).Assembly }.SelectMany(a => a.GetTypes())
                .Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"))
                .Concat(new[] { typeof(Singletone<GooglePlayManager>), typeof(Singletone<GooglePlayConnection>) })
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();
        foreach ((FieldInfo field, object value) in launch)
        {
            bool collection = value != null && !(value is Array) && value.GetType().GetInterface("ICollection`1") != null;
            field.SetValue(null, collection ? Activator.CreateInstance(value.GetType()) : value);
        }
        Host.Start(null);
    }

    /// <summary>Level1 loaded from the menu and its first frame run; the help panels seen before unless asked.</summary>
    public static void Level1(bool helpSeen = true)
    {
        Start();
        if (helpSeen) foreach (string help in new[] { "FoodHelp", "GreenHelp", "BlackHelp" }) PlayerPrefs.SetInt(help, 1);
        Level1Again();
    }

    /// <summary>Level1 loaded again, as a new scene, and its first frame run.</summary>
    public static void Level1Again()
    {
        Host.Run("level 1");
        Engine.Frame();
    }

    /// <summary>The first tap and the countdown: the fish and the enemies go.</summary>
    public static void Play()
    {
        Host.Tap(100, 400);
        Host.Wait(2.2f);
    }

    public static Transform Fish { get { return Get<Transform>("Fish"); } }

    public static GameObject[] Formations { get { return Engine.Objects.Where(o => o.GetComponent<Enemy>() != null).ToArray(); } }

    /// <summary>Puts a scene object where the fish is, so that they touch on the next frame.</summary>
    public static void Touch(string name)
    {
        GameObject o = Get<Transform>(name).gameObject;
        o.SetActive(true);
        Engine.Frame();
        o.transform.position = Fish.position;
        Engine.Frame();
    }

    public static T Get<T>(string name) where T : class
    {
        return Engine.Objects.First(o => o.name == name).GetComponent<T>();
    }

    /// <summary>The fish grabbed: it dies and the save-me offer comes.</summary>
    public static void Die()
    {
        Fish.GetComponent<global::Fish>().OnGrab();
        Host.Wait(1.6f);
    }

    /// <summary>What the services print to standard output while the action runs.</summary>
    public static string Output(Action action)
    {
        var output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(stdout); }
        return output.ToString();
    }

    public static string Text(string name) { return Get<UILabel>(name).text; }
}
