/*
 * Tests the save component through a subclass that records what SetGame receives, each test using
 * its own component on a new GameObject. Values are written by one instance and read by a fresh
 * one, so only the files in the test's save folder can carry them across.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveGameTests : GameTest
{
    class Probe : SaveGame
    {
        public Save loaded;
        /// <summary>
        /// Keeps the loaded Save instead of applying it, so the test can read it.
        /// </summary>
        public override void SetGame(Save save) { loaded = save; }
    }

    static Probe NewSave() => new GameObject("save").AddComponent<Probe>();

    [Fact]
    public void EachKeyIsSavedToItsOwnFileAndLoadedBack()
    {
        Probe first = NewSave();
        first.savePlayer.savePlayer = new[] { 1, 1, 0, 1, 0, 0 };
        first.saveXiaobu.Level = 2;
        first.saveDali.Level = 3;
        first.saveYida.Exp = 4;
        first.saveDiaochan.Exp = 5;
        string[] keys = new[] { "savePlayer", "saveXiaobu", "saveDali", "saveYida", "saveDiaochan" };
        foreach (string key in keys) first.ForeverSave(key);

        // A fresh instance starts from defaults, so these values can only come from the files.
        Probe second = NewSave();
        foreach (string key in keys) second.ForeverLoad(key);
        Assert.Equal(new[] { 1, 1, 0, 1, 0, 0 }, second.savePlayer.savePlayer);
        Assert.Equal(2, second.saveXiaobu.Level);
        Assert.Equal(3, second.saveDali.Level);
        Assert.Equal(4, second.saveYida.Exp);
        Assert.Equal(5, second.saveDiaochan.Exp);
    }

    [Fact]
    public void AnUnknownKeyWritesAnEmptyFileAndLoadsNothing()
    {
        Probe save = NewSave();
        save.ForeverSave("saveNobody");
        Assert.Equal("", SaveFile("saveNobody"));
        save.ForeverLoad("saveNobody");
        // Loading the unknown key leaves Exp at 12, which is where it was before the load.
        Assert.Equal(12, save.saveXiaobu.Exp);
    }

    [Fact]
    public void AMissingFileIsWrittenWithDefaultsThenRead()
    {
        Probe save = NewSave();
        save.saveYida.Level = 20;
        // No file exists yet, so loading first writes the current values (Level 20) and then reads
        // them back unchanged.
        save.ForeverLoad("saveYida");
        Assert.Equal(20, save.saveYida.Level);
        Assert.Contains("\"Level\":20", SaveFile("saveYida"));
    }

    [Fact]
    public void SaveDataByBinHandsTheSavedValuesToSetGame()
    {
        Probe save = NewSave();
        save.save = new Save { gold = 33, room = 1, choosename = "Yida" };
        save.SaveDataByBin();
        Probe other = NewSave();
        other.LoadDataByBin();
        Assert.Equal(33, other.loaded.gold);
        Assert.Equal(1, other.loaded.room);
        Assert.Equal("Yida", other.loaded.choosename);
        // The probe's SetGame only records the Save, so the other instance's own save keeps its
        // gold at 0.
        Assert.Equal(0, other.save.gold);
    }
}
