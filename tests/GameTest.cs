using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh save folder and a seeded random, and plays through the example's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Game.Setup(saves);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Directory.Delete(saves, true);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Game.Do(line);
    }

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static string TextOf(string path) => Find<Text>(path).text;

    /// <summary>The texts of the tips and hurt texts now shown.</summary>
    protected static string[] Tips() =>
        UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name == "Tip(Clone)").Select(t => t.text)
            .Concat(UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => t.text)).ToArray();

    protected string SaveFile(string name) => File.ReadAllText(Path.Combine(saves, name + ".txt"));

    protected void WriteSave(string name, string json) => File.WriteAllText(Path.Combine(saves, name + ".txt"), json);

    protected static string State(string path) => Find<Animator>(path).GetCurrentAnimatorClipInfo(0).Select(i => i.clip.name).FirstOrDefault();
}
