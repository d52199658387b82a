/*
 * Covers the pause panel, hero death, moving to the next floor, and the per-hero save kept across
 * scenes, all through GameTest's scripted clicks, keys and waits. Each test reads Room's static
 * fields, such as Pause, playTime, killNum, roomLevel and the hero's stats, before and after a
 * step. SaveFile shows what a hero's save holds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests : GameTest
{
    [Fact]
    public void PauseStopsTheHeroTheEnemiesTheSpawnerAndTheClockUntilResumed()
    {
        StartRoom("Xiaobu");
        // Waiting 4.2 s lets the first enemy spawn at 4 s before the pause.
        Do("wait 4.2", "click Canvas/PauseButton");
        Assert.Contains("暂停游戏", Tips());
        Assert.Equal("pause_appear", State("Canvas/PausePanel"));
        // The panel lists level-1 Xiaobu's stats.
        Assert.Equal(new[] { "暂停游戏", "等级：1", "生命力：300", "经验：0", "攻击力：50", "防御力：10" },
            new[] { "gameText", "levelText", "healthText", "expText", "powerText", "goardText" }.Select(t => TextOf("PausePanel/" + t)));
        EnemyFather enemy = All<EnemyFather>().Single();
        // One of each kind joins it while paused.
        foreach (GameObject kind in ManagerVars.GetManagerVars().enemy) Object.Instantiate(kind, Find<EnemyManager>("EnemyManager").point3);
        EnemyFather[] enemies = All<EnemyFather>();
        float[] enemiesX = enemies.Select(e => e.transform.position.x).ToArray();
        float enemyX = enemy.transform.position.x, time = Room.playTime;
        Do("hold Canvas/rightButton 0.5", "key J", "wait 5");
        // While paused, holding right and pressing J do nothing: the hero stays at x 0 and does
        // not attack.
        Assert.Equal(0, Hero.transform.position.x, 2);
        Assert.False(Hero.isattack);
        Assert.Equal(enemiesX, enemies.Select(e => e.transform.position.x));
        // Six enemies means the spawner, which adds one every 4 s, added none during 5 paused
        // seconds, and the clock stood still too.
        Assert.Equal(6, All<EnemyFather>().Length);
        Assert.Equal(time, Room.playTime);

        Do("click PausePanel/StartButton");
        Assert.Contains("游戏继续", Tips());
        Assert.Equal("pause_quit", State("Canvas/PausePanel"));
        Do("hold Canvas/rightButton 0.2", "wait 0.2");
        // After resuming, the hero and the enemies move and the clock runs again.
        Assert.True(Hero.transform.position.x > 0.5f);
        Assert.NotEqual(enemyX, enemy.transform.position.x);
        Assert.True(Room.playTime > time);
    }

    [Fact]
    public void TheHeroDiesAtNoHealthAndCanOnlyPlayAgainOrQuit()
    {
        StartRoom("Xiaobu", room: 1);
        Room.playerhealth = 20;
        // At 20 health, walking right into room 1's electric trap, which takes 27 in
        // BossAndTrapTests, kills the hero.
        Do("hold Canvas/rightButton 2.2");
        Assert.True(Hero.isDie);
        Assert.Equal("Xiaobu_die", State(Room.player.transform.parent.name + "/Xiaobu(Clone)"));
        Assert.Equal("角色死亡", TextOf("PausePanel/gameText"));
        Assert.Equal("pause_appear", State("Canvas/PausePanel"));
        Do("click PausePanel/StartButton");
        Assert.Contains("角色已死亡", Tips());
        // Start is refused while the hero is dead and the game stays paused.
        Assert.True(Room.Pause);

        Do("click PausePanel/AgainButton");
        Assert.Equal("Room", SceneManager.GetActiveScene().name);
        Assert.False(Hero.isDie);
        // Again reloads Room with a 300-health hero.
        Assert.Equal(300, Room.playerhealth);
        Assert.False(Room.Pause);
    }

    [Fact]
    public void ClearingTheFloorLeadsToTheNextRoomWithItsOwnBoss()
    {
        BossPepperKing boss = StartWithBoss();
        WaitUntil(() => State("PepperKing(Clone)") != "PepperKing_attack", 30);
        // A 5000 hit outside the attack kills the boss outright.
        boss.Hit(5000, Hero.transform, 0, 0);
        Do("wait 1.2");
        Assert.Equal("恭喜通关", TextOf("PausePanel/gameText"));
        // Health set to 0 here comes back as 1 on the next floor.
        Room.playerhealth = 0;
        GameObject oldRoom = Room.roomScene;

        Do("click PausePanel/StartButton", "wait 0.2");
        Assert.Contains("进入下一层", Tips());
        Assert.Equal((0f, 2, 1, false), (Room.killNum, Room.roomLevel, Room.playerhealth, Room.Pause));
        Assert.Equal("bosspanel_quit", State("Canvas/BossPanel"));
        // The old room object is destroyed, and the hero is placed back under playerPoint.
        Assert.True(oldRoom == null);
        Assert.Equal(GameObject.Find("playerPoint").transform, Room.player.transform.parent);
        // The boss's 50 exp is saved at level 1.
        Assert.Contains("\"Level\":1,\"Exp\":50", SaveFile("saveXiaobu"));

        WaitUntil(() => All<EnemyFather>().Any(), 5);
        Assert.Equal(Find<EnemyManager>("EnemyManager").enemyhealth, All<EnemyFather>().Single().enemyhealth);
        Room.killNum = 3;
        Do("wait 0.2");
        // The floor-2 boss has 1200 + (int)391.91 = 1591 health.
        Assert.Equal(1200 + (int)391.91f, All<BossPepperKing>().Single().bosshealth);
        Assert.Equal("bosspanel_appear", State("Canvas/BossPanel"));
    }

    [Fact]
    public void LevelsExpAndGoldAreKeptAcrossScenesForEachHero()
    {
        Do("load MainScene", "click Canvas/GoldButton");
        // GoldButton is clicked three times in all, then Cargo1 is bought before starting.
        for (int i = 0; i < 2; i++) Do("click Canvas/GoldButton");
        Do("click Canvas/MarketPanel/Cargo1", "click Canvas/StartButton", "wait 0.2");
        Room.playerexp = 99;
        Object.Instantiate(ManagerVars.GetManagerVars().Prop[0], Room.player.transform.position, Quaternion.identity);
        // Picking up Prop[3] at 99 exp makes 102, which levels up to 2 with 2 exp left.
        Object.Instantiate(ManagerVars.GetManagerVars().Prop[3], Room.player.transform.position, Quaternion.identity);
        Do("wait 0.1", "click PausePanel/QuitButton");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        // After quitting, the main scene shows 17 gold.
        Assert.Equal("17", TextOf("GoldPanel/goldText"));

        Do("click Canvas/FigureButton", "click ChoosePlayer/daliToggle", "click Canvas/StartButton", "wait 0.2");
        // Dali loads its own save, level 5 with 44 exp, separate from Xiaobu's.
        Assert.Equal(("Dali", 5, 44), (Room.choosename, Room.playerlevel, Room.playerexp));
        Room.playerexp = 30;
        Do("click PausePanel/QuitButton", "click ChoosePlayer/xiaobuToggle", "click Canvas/StartButton", "wait 0.2");
        Assert.Equal(("Xiaobu", 2, 2), (Room.choosename, Room.playerlevel, Room.playerexp));
        Assert.Equal("猪小布  LV2", TextOf("playerPanel/nameText"));
        // Quitting saved Dali's exp of 30 at level 5.
        Assert.Contains("\"Level\":5,\"Exp\":30", SaveFile("saveDali"));
    }
}
