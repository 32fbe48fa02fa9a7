using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state: one test at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's scene with its own empty data folder and plays typed lines.</summary>
public abstract class Play
{
    protected Play()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Scene.Build();
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }
    protected static void Hold(string keys, int frames)
    {
        for (int i = 0; i < frames; i++) Host.Run(keys);
    }
    protected static GameObject O(string name) => Host.Named(name).FirstOrDefault();
    protected static T Of<T>(string name) => O(name).GetComponent<T>();
    protected static State PlayerState => Of<Character>("Player").state;
    protected static string ParentOf(string name) => O(name).transform.parent?.name;
}
