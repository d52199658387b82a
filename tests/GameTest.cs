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
/// The previous test's scene is left first (the config scene draws no random numbers), so it can't
/// draw from the seeded random in its last frame.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Game.Setup(saves);
        Do("load " + Game.ConfigScene);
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
        All<Text>().Where(t => t.gameObject.name == "Tip(Clone)").Select(t => t.text)
            .Concat(All<TextMesh>().Select(t => t.text)).ToArray();

    protected string SaveFile(string name) => File.ReadAllText(Path.Combine(saves, name + ".txt"));

    protected void WriteSave(string name, string json) => File.WriteAllText(Path.Combine(saves, name + ".txt"), json);

    protected static RoomManager Room => Find<RoomManager>("GameManager");

    protected static PlayerFather Hero => Room.player.GetComponent<PlayerFather>();

    /// <summary>Starts the room as the saved hero at the saved level, in the saved room.</summary>
    protected void StartRoom(string hero, int level = 1, int room = 0, int exp = 0)
    {
        WriteSave("byBin", "{\"gold\":5,\"room\":" + room + ",\"choosename\":\"" + hero + "\"}");
        WriteSave("save" + hero, "{\"Level\":" + level + ",\"Exp\":" + exp + "}");
        Do("load Room", "wait 0.2");
    }

    /// <summary>Starts the room as Xiaobu, out of the enemies' reach, with maxKill reached and the boss come.</summary>
    protected BossPepperKing StartWithBoss()
    {
        StartRoom("Xiaobu");
        Room.killNum = 3;
        Room.playergoard = 1000;
        Do("wait 0.2");
        return All<BossPepperKing>().Single();
    }

    protected static Transform Camera => GameObject.Find("Main Camera").transform;

    /// <summary>Waits until an object of type T is within range of the hero, and returns it.</summary>
    protected static T Near<T>(float seconds, float range = 2) where T : Component
    {
        T found = null;
        WaitUntil(() => (found = All<T>().FirstOrDefault(e => Mathf.Abs(e.transform.position.x - Hero.transform.position.x) < range)) != null, seconds);
        return found;
    }

    /// <summary>Lets the game run a tenth of a second at a time until the condition holds.</summary>
    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += 0.1f)
        {
            Assert.True(t < seconds, "waited " + seconds + " s");
            Game.Do("wait 0.1");
        }
    }

    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    protected static string State(string path) => Find<Animator>(path).GetCurrentAnimatorClipInfo(0).Select(i => i.clip.name).FirstOrDefault();
}
