/*
 * Drives the menu scenes through Game.Do commands (load, click, wait) and checks the results
 * through animator states, UI texts, tips, MainUI fields and the save files. Each test starts with
 * a new, empty save folder, so the first MainScene load writes default saves. WriteSave calls
 * placed between commands decide which data the scene reads next.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Looked up again on every access, so after a scene load it returns the new scene's MainUI.
    /// </summary>
    static MainUI Main => Find<MainUI>("Canvas");

    [Fact]
    public void TheOpeningSceneShowsTheDailyPanelAndGoesToTheMenu()
    {
        Do("load OpenScene", "click Canvas/DailyButton");
        Assert.Equal("daily_appear", State("Canvas/DailyPenal"));
        Do("click Canvas/DailyPenal/QuitButton");
        Assert.Equal("daily_quit", State("Canvas/DailyPenal"));
        Do("click Canvas/GoButton");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AFirstLaunchWritesTheSavesAndALaterOneReadsThemBack()
    {
        // The save folder is empty here, so this load writes the defaults: only the first hero
        // owned and Xiaobu chosen.
        Do("load MainScene");
        Assert.Contains("新建再读取完成", Tips());
        Assert.Contains("\"savePlayer\":[1,0,0,0,0,0]", SaveFile("savePlayer"));
        Assert.Contains("\"choosename\":\"Xiaobu\"", SaveFile("byBin"));

        // Overwriting both files before the second load checks that the scene takes gold and hero
        // from disk; the creation tip must not show when the files already exist.
        WriteSave("byBin", "{\"gold\":40,\"room\":0,\"choosename\":\"Dali\"}");
        WriteSave("savePlayer", "{\"savePlayer\":[1,1,0,0,0,0]}");
        Do("load MainScene");
        Assert.Equal("40", TextOf("Canvas/GoldPanel/goldText"));
        Assert.Equal("Dali", MainUI.playerName);
        Assert.DoesNotContain("新建再读取完成", Tips());
    }

    [Fact]
    public void TheMenuButtonsAddGoldAndShowTheirTips()
    {
        // Each GoldButton click adds 12 gold: a fresh save starts at 0 and one click shows 12.
        Do("load MainScene", "click Canvas/GoldButton");
        Assert.Equal("12", TextOf("Canvas/GoldPanel/goldText"));
        Assert.Contains("添加金币成功", Tips());
        Do("click Canvas/SettingButton", "click Canvas/OnlineButton", "click Canvas/ChooseButton");
        Assert.Contains("设置", Tips());
        // Both the Online and Choose buttons show the same tip, so it must appear twice.
        Assert.Equal(2, Tips().Count(t => t == "正在开发，暂未开放"));
    }

    [Fact]
    public void TheFigurePanelChoosesOwnedHeroesOnly()
    {
        Do("load MainScene");
        // The owned list is written after the scene has loaded; the assertions below expect Dali,
        // the second entry, to count as owned.
        WriteSave("savePlayer", "{\"savePlayer\":[1,1,0,0,0,0]}");
        Do("click Canvas/FigureButton");
        Assert.Equal("figurepanel_appear", State("Canvas/FigurePanel"));

        Do("click Canvas/FigurePanel/ChoosePlayer/daliToggle");
        Assert.Equal("Dali", MainUI.playerName);
        Assert.Equal("photo_dali", Find<UnityEngine.UI.Image>("informationPanel/playerImage").sprite.name);

        // Diaochan is not owned in that list, so the choice falls back to Xiaobu and the not-owned
        // tip shows.
        Do("click Canvas/FigurePanel/ChoosePlayer/diaochanToggle");
        Assert.Equal("Xiaobu", MainUI.playerName);
        Assert.Equal("photo_xiaobu", Find<UnityEngine.UI.Image>("informationPanel/playerImage").sprite.name);
        Assert.Contains("未获得该角色", Tips());

        Do("click Canvas/FigurePanel/QuitButton");
        Assert.Equal("figurepanel_quit", State("Canvas/FigurePanel"));
    }

    [Fact]
    public void ThePrizeWheelTakesTenGoldAndPaysTheDrawnOutcome()
    {
        // Maps each result text the wheel can show to its gold change, so the drawn outcome can be
        // checked without knowing which one the seeded random picks.
        var outcomes = new Dictionary<string, int>
        {
            ["远离赌博珍爱生命，金币-20"] = -20, ["弹一闪！金币-10"] = -10, ["咸菜后援团！金币+15"] = 15,
            ["肾宝味道好极了！金币+25"] = 25, ["找到了张伟私房钱！金币+50"] = 50, ["谢谢惠顾"] = 0,
        };
        Do("load MainScene", "click Canvas/MarketButton");
        Assert.Equal("figurepanel_appear", State("Canvas/MarketPanel"));
        // With 0 gold the spin is refused and gold stays at 0.
        Do("click turntablePanel/turntableButton");
        Assert.Equal("金币不足", TextOf("turntablePanel/Text"));
        Assert.Equal(0, Main.gold);

        Main.gold = 10;
        Do("click turntablePanel/turntableButton");
        // Gold starts at 10 and the spin costs 10, so the balance equals the outcome alone, e.g.
        // 10 - 10 - 20 = -20.
        Assert.Equal(outcomes[TextOf("turntablePanel/Text")], Main.gold);
        Assert.True(Find<Rigidbody2D>("turntablePanel/turntable").angularVelocity > 0);
        Do("click Canvas/MarketPanel/QuitButton");
        Assert.Equal("figurepanel_quit", State("Canvas/MarketPanel"));
    }

    [Fact]
    public void HeroesAreBoughtOnceWithEnoughGold()
    {
        Do("load MainScene");
        // Five clicks give 5 × 12 = 60 gold; buying Cargo1 leaves 40, so that hero costs 20.
        for (int i = 0; i < 5; i++) Do("click Canvas/GoldButton");
        Do("click Canvas/MarketPanel/Cargo1");
        Assert.Contains("购买角色成功", Tips());
        Assert.Equal(40, Main.gold);
        Assert.Contains("[1,1,0,0,0,0]", SaveFile("savePlayer"));
        Assert.Contains("\"gold\":40", SaveFile("byBin"));

        // Buying a hero that is already owned shows a tip instead of charging again, and Cargo2
        // costs more than the 40 left.
        Do("click Canvas/MarketPanel/Cargo1");
        Assert.Contains("已拥有该角色", Tips());
        Do("click Canvas/MarketPanel/Cargo2");
        Assert.Contains("金币不足", Tips());
        Assert.Equal(40, Main.gold);
        Do("click Canvas/MarketPanel/Cargo3");
        // Clicking Cargo3 leaves the owned list unchanged.
        Assert.Contains("[1,1,0,0,0,0]", SaveFile("savePlayer"));
    }

    [Fact]
    public void ResetClearsGoldHeroesAndLevels()
    {
        Do("load MainScene");
        WriteSave("saveDali", "{\"Level\":6,\"Exp\":30}");
        // Two clicks give 24 gold and the purchase leaves 4, so the reset has gold, an extra hero
        // and a raised level to clear.
        Do("click Canvas/GoldButton", "click Canvas/GoldButton", "click Canvas/MarketPanel/Cargo1", "click Canvas/ResetButton");
        Assert.Equal("0", TextOf("Canvas/GoldPanel/goldText"));
        Assert.Contains("\"choosename\":\"Xiaobu\"", SaveFile("byBin"));
        Assert.Contains("[1,0,0,0,0,0]", SaveFile("savePlayer"));
        foreach (string hero in new[] { "saveXiaobu", "saveDali", "saveYida", "saveDiaochan" })
        {
            Assert.Equal("{\"Level\":1,\"Exp\":0}", SaveFile(hero));
        }
    }

    [Fact]
    public void TheStartButtonSavesAndLoadsTheRoom()
    {
        Do("load MainScene", "click Canvas/GoldButton", "click Canvas/StartButton");
        Assert.Equal("Room", SceneManager.GetActiveScene().name);
        LitJson.JsonData save = LitJson.JsonMapper.ToObject(SaveFile("byBin"));
        // The single GoldButton click gave 12, and the start button writes that value before the
        // room loads.
        Assert.Equal(12, (int)save["gold"]);
        Assert.Equal("Xiaobu", (string)save["choosename"]);
        // Only the range of the saved room is checked, not its exact value.
        Assert.InRange((int)save["room"], 0, 1);
    }

    [Fact]
    public void FiguresWalkAcrossAndAreRemovedAfterThirtySeconds()
    {
        Do("load MainScene", "wait 10");
        Transform[] figures = All<PeopleAI>().Select(p => p.transform).ToArray();
        Assert.Equal(2, figures.Length);
        // The facing is told apart by the sign of localScale.x; each figure must still be inside
        // ±12 after 10 s.
        Transform right = figures.Single(f => f.localScale.x > 0), left = figures.Single(f => f.localScale.x < 0);
        Assert.True(right.position.x < 12 && left.position.x > -12);
        Do("wait 30");
        // A destroyed Unity object compares equal to null, so this checks both figures were
        // removed.
        Assert.True(right == null && left == null);
    }

    [Fact]
    public void TheConfigSceneReadsSectionsUnquotedAndEmptyValues()
    {
        Do("load ConfigScene");
        Assert.Equal("读取成功level=1", TextOf("Text"));
        ConfigTest config = All<ConfigTest>().Single();
        Assert.Equal("猪小布", config.dic["Player"]["name"]);
        Assert.Equal("1200", config.dic["Enemy"]["health"]);

        // The shipped config file is replaced for one load and put back in finally, before any
        // assertion, so a failing load can't leave the edited file behind.
        string path = Path.Combine(Application.streamingAssetsPath, "playerData.txt"), shipped = File.ReadAllText(path);
        try
        {
            // Covers an empty value (name=), a line with no '=' (note) and a second section.
            File.WriteAllText(path, "[Player]\nname=\nlevel=1\nnote\n[Enemy]\nhealth=1200\n");
            Do("load ConfigScene");
        }
        finally
        {
            File.WriteAllText(path, shipped);
        }
        config = All<ConfigTest>().Single();
        Assert.Equal("", config.dic["Player"]["name"]);
        Assert.Equal("", config.dic["Player"]["note"]);
        Assert.Equal("1200", config.dic["Enemy"]["health"]);
    }
}
