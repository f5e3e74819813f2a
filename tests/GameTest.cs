// Runs the host's own start on a fresh data folder, as a new launch of the game would, and reads
// back the scene, the prefs and what was logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected const string Play = "wait 5, tap Start, wait 6";
    protected const string Miss = "tap 368 300";
    protected const string GameOver = "tap StopBtn, tap GiveUp, wait 6";
    protected readonly string Data = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();

    protected string Log { get { return output.ToString(); } }

    static Dictionary<FieldInfo, object> start;

    /// <summary>
    /// A new process's statics: each static field back to the value it had before the first launch,
    /// arrays copied from then and the collections, all empty then, emptied.
    /// </summary>
    static void Reset()
    {
        start ??= new[] { typeof(GmMng), typeof(GameObject), typeof(Program) }.SelectMany(t => t.Assembly.GetTypes())
            .Where(t => !t.ContainsGenericParameters).SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));
        foreach (var (field, value) in start)
        {
            (value as IDictionary)?.Clear();
            if (value is IList list && !list.IsFixedSize) list.Clear();
            field.SetValue(null, value is Array a ? a.Clone() : value);
        }
    }

    protected void Fresh()
    {
        Reset();
        Console.SetOut(output);
    }

    protected void Launch(params string[] args)
    {
        Fresh();
        Program.Start(args.Concat(new[] { "--data", Data }).ToArray());
    }

    /// <summary>Host commands, separated by commas.</summary>
    protected void Do(string commands)
    {
        foreach (var c in commands.Split(',')) Program.Do(c.Trim());
    }

    /// <summary>A game whose five replays are used up, each after its change has run.</summary>
    protected void UseAllReplays(string platform)
    {
        Launch("--platform", platform);
        Do(Play + ", wait 12.2" + string.Concat(Enumerable.Repeat(", tap ReplayBtn, wait 13.2", 5)));
    }

    protected void Prefs(params string[] lines)
    {
        File.WriteAllLines(Path.Combine(Data, "prefs.txt"), lines);
    }

    protected static GameObject Obj(string name) { return GameObject.Find(name); }
    protected static string Sprite(string name) { return Obj(name).GetComponent<SpriteRenderer>().sprite?.name; }
    protected static float Alpha(string name) { return Obj(name).GetComponent<SpriteRenderer>().color.a; }
    protected static T One<T>() { return Engine.Live<T>().Single(); }

    public void Dispose()
    {
        Directory.Delete(Data, true);
    }
}
