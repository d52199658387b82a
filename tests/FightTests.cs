/*
 * Checks hero stats, HUD, movement and skills, enemy spawning, enemy and hero hits, pickups and
 * levelling in the room. Input goes through GameTest's script commands, and results are read from
 * Room's fields, HUD texts and tips. Several assertions rest on level-1 Xiaobu having 300 health,
 * 50 power and 10 guard, on energy starting at 100, and on damage taken being power less guard.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : GameTest
{
    /// <summary>
    /// Each row gives the hero's key and HUD name, its level-3 health, power and guard, and its
    /// index. Skill icons are numbered three per hero, so Dali (index 1) shows skill3 and skill5.
    /// </summary>
    [Theory]
    [InlineData("Xiaobu", "猪小布", 445, 79, 15, 0)]
    [InlineData("Dali", "猪大力", 415, 75, 17, 1)]
    [InlineData("Yida", "猪益达", 401, 83, 14, 2)]
    [InlineData("Diaochan", "猪貂蝉", 429, 81, 14, 3)]
    public void TheRoomSpawnsTheSavedHeroWithItsLevelsStatsAndHud(string hero, string name, int health, int power, int guard, int index)
    {
        StartRoom(hero, level: 3, exp: 40);
        Assert.Equal(hero + "(Clone)", Room.player.name);
        Assert.Equal(GameObject.Find("playerPoint").transform, Room.player.transform.parent);
        Assert.Equal((health, power, guard), (Room.playerhealth, Room.playerpower, Room.playergoard));
        Assert.Equal(name + "  LV3", TextOf("Canvas/playerPanel/nameText"));
        Assert.Equal(health.ToString(), TextOf("playerPanel/redSlider/redText"));
        Assert.Equal("100", TextOf("playerPanel/blueSlider/blueText"));
        Assert.Equal("40", TextOf("playerPanel/yellowSlider/yellowText"));
        // 40 exp fills the yellow bar to 0.4, which matches a level every 100 exp.
        Assert.Equal(0.4f, Find<Slider>("playerPanel/yellowSlider").value, 3);
        Assert.Equal("5", TextOf("playerPanel/goldText"));
        Assert.Equal("第3层  0秒", TextOf("playerPanel/LevelText"));
        Assert.Equal("击杀数：0/3", TextOf("playerPanel/killText"));
        Assert.Equal("icon_" + hero.ToLower(), Find<Image>("playerPanel/playerIcon").sprite.name);
        Assert.Equal("skill" + index * 3, Find<Image>("Canvas/SkillOneButton").sprite.name);
        Assert.Equal("skill" + (index * 3 + 2), Find<Image>("Canvas/SkillThreeButton").sprite.name);
    }

    [Fact]
    public void TheHeroWalksTurnsAndJumpsFromTheGroundWhileTheCameraFollowsWithinItsLimits()
    {
        StartRoom("Xiaobu", room: 1);
        Do("hold Canvas/leftButton 0.5");
        Assert.InRange(Hero.transform.position.x, -2.7f, -2.4f);
        // Walking left for 0.5 s from x 0 at about 5 units a second ends near -2.5, facing -1.
        Assert.Equal(-1, Hero.transform.localScale.x);
        Do("key Space", "wait 0.15");
        Assert.True(Hero.transform.position.y > 0);
        float rising = Hero.GetComponent<Rigidbody2D>().velocity.y;
        Do("key Space");
        // A second Space in the air gives no new upward push, so vertical speed has only fallen.
        Assert.True(Hero.GetComponent<Rigidbody2D>().velocity.y < rising);
        // The up button jumps as well as Space does.
        Do("wait 2", "click Canvas/upButton", "wait 0.15");
        Assert.True(Hero.transform.position.y > 0);

        Do("wait 1", "hold Canvas/rightButton 2.3", "wait 1");
        Assert.Equal(1, Hero.transform.localScale.x);
        Assert.True(Hero.transform.position.x > 8.5f);
        // With the hero past x 8.5, the camera stops at its limit of 8 and keeps z at -10.
        Assert.Equal(8, Camera.position.x, 1);
        Assert.Equal(-10, Camera.position.z);
    }

    [Fact]
    public void XiaobuSkillsCostEnergySetTheirHitBoxesAndDash()
    {
        StartRoom("Xiaobu");
        Do("key K", "wait 0.1");
        // K costs 10 energy, L costs 20 and H costs 30, so energy goes 100, 90, 70, 40.
        Assert.Equal(90, Room.playerblue);
        Assert.True(Find<BoxCollider2D>("skillOneColl").enabled);
        Assert.Equal((1.2f, 200, 200), (Hero.skillOneColl.Mult, Hero.skillOneColl.Force, Hero.skillOneColl.High));
        Do("wait 1", "key L", "wait 0.3");
        Assert.Equal(70, Room.playerblue);
        // L's dash carries the hero past x 1.
        Assert.True(Hero.transform.position.x > 1);
        Do("wait 1", "key H");
        Assert.Equal(40, Room.playerblue);
        Assert.Equal("bg_xiaobu", Find<Image>("SkillThreeBG").sprite.name);
        Assert.True(Find<Animation>("SkillThreeBG").isPlaying);
        Assert.Equal(5f, Hero.skillThreeColl.Mult);

        Room.playerblue = 25;
        Do("wait 2.5", "key H");
        Assert.Contains("能量不足", Tips());
        // With 25 energy, below H's 30, the skill is refused with a not-enough-energy tip and no
        // energy is spent.
        Assert.Equal(25, Room.playerblue);
    }

    [Fact]
    public void DaliPullsNearbyEnemiesAndSendsTheExcavator()
    {
        StartRoom("Dali");
        Room.playergoard = 1000;
        EnemyFather enemy = Near<EnemyFather>(12);
        float side = Mathf.Abs(enemy.transform.position.x);
        // First taps the button on the side away from the enemy. L then costs 15 and must pull the
        // enemy more than 0.5 units closer.
        Do("hold " + (enemy.transform.position.x > 0 ? "Canvas/leftButton" : "Canvas/rightButton") + " 0.05", "key L", "wait 1");
        Assert.Equal(85, Room.playerblue);
        Assert.True(Mathf.Abs(enemy.transform.position.x - Hero.transform.position.x) < side - 0.5f);

        Do("wait 1.5", "key H", "wait 0.6");
        Excavator excavator = All<Excavator>().Single();
        float facing = Hero.transform.localScale.x;
        Assert.Equal(0.8f * facing, excavator.transform.localScale.x);
        // The excavator is scaled 0.8 times the hero's facing sign and sits more than 10 units
        // from x 0 on the side the hero faces away from.
        Assert.True(excavator.transform.position.x * facing < -10);
        Assert.Equal("bg_dali", Find<Image>("SkillThreeBG").sprite.name);
    }

    [Fact]
    public void YidaShootsBallsThatFlyTheWaySheFaces()
    {
        StartRoom("Yida");
        Do("hold Canvas/leftButton 0.1", "key J", "wait 0.3");
        PlayerBall ball = All<PlayerBall>().Single();
        // After turning left, the ball has ToRight false and is already more than 1 unit left of
        // the hero.
        Assert.False(ball.ToRight);
        Assert.True(ball.transform.position.x < Hero.transform.position.x - 1);
        Do("wait 1", "key L", "wait 0.6");
        PlayerBall second = All<PlayerBall>().Single();
        // L's ball flies at speed 10 with multiplier 2 and costs 15 energy.
        Assert.Equal((10f, 2f), (second.speed, second.Mult));
        Assert.Equal(85, Room.playerblue);
        Do("wait 1", "key H");
        Assert.Equal("bg_yida", Find<Image>("SkillThreeBG").sprite.name);
    }

    [Fact]
    public void DiaochanTradesHealthForEnergyAndShootsHerBall()
    {
        StartRoom("Diaochan");
        Room.playerblue = 0;
        Do("key K");
        // K trades health for energy: health falls to 261 and energy rises from 0 to 30.
        Assert.Equal((261, 30), (Room.playerhealth, Room.playerblue));
        Assert.Contains("盐汽水之力", Tips());
        Room.playerblue = 5;
        Do("wait 1", "key H");
        // With only 5 energy, H is refused.
        Assert.Contains("能量不足", Tips());
        Room.playerblue = 100;
        Do("key H", "wait 0.6");
        PlayerBall ball = All<PlayerBall>().Single();
        Assert.Equal(1.8f, ball.Mult);
        Assert.Equal("bg_diaochan", Find<Image>("SkillThreeBG").sprite.name);
        Room.playerhealth = 50;
        Do("wait 1", "key K");
        // At 50 health K is refused and health stays at 50.
        Assert.Contains("血量不足", Tips());
        Assert.Equal(50, Room.playerhealth);
    }

    [Fact]
    public void EnemiesComeEveryFourSecondsWithStatsOfTheFloor()
    {
        // The stat increments are read with a dot whatever the culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        StartRoom("Xiaobu", level: 2);
        Room.playergoard = 1000;
        Do("wait 3.5");
        // No enemy at 3.5 s and one at 4 s, so the first spawn comes at 4 s.
        Assert.Empty(All<EnemyFather>());
        Do("wait 0.5");
        EnemyFather enemy = All<EnemyFather>().Single();
        Assert.StartsWith("point", enemy.transform.parent.name);
        // The type name less its first five letters is the data key, so EnemyPen gives Pen. Fields
        // 0 to 2 are base health, power and guard, and fields 3 to 5 are what floor 2 adds once to
        // each.
        string[] data = Find<EnemyData>("EnemyManager").GetData(enemy.GetType().Name.Substring(5));
        Assert.Equal((int)(int.Parse(data[0]) + float.Parse(data[3], CultureInfo.InvariantCulture)), enemy.enemyhealth);
        Assert.Equal((int)(int.Parse(data[1]) + float.Parse(data[4], CultureInfo.InvariantCulture)), enemy.enemypower);
        Assert.Equal((int)(int.Parse(data[2]) + float.Parse(data[5], CultureInfo.InvariantCulture)), enemy.enemygoard);
        Do("wait 4");
        // A second enemy arrives 4 s after the first.
        Assert.Equal(2, All<EnemyFather>().Length);
        Room.killNum = 3;
        Do("wait 0.2");
        // Three kills on floor 2 bring a boss with 1200 + 391.91 health, truncated to 1591.
        Assert.Equal((int)(1200 + 391.91f), All<BossPepperKing>().Single().bosshealth);
    }

    [Fact]
    public void AnEnemyStrikesTheHeroForItsPowerLessGuardOrIsResisted()
    {
        StartRoom("Xiaobu");
        EnemyFather enemy = null;
        WaitUntil(() => (enemy = All<EnemyFather>().FirstOrDefault()) != null, 5);
        WaitUntil(() => Room.playerhealth < 300, 10);
        // The first strike takes the enemy's power less guard 10 from 300.
        Assert.Equal(300 - (enemy.enemypower - 10), Room.playerhealth);
        Assert.Contains((enemy.enemypower - 10).ToString(), Tips());

        Room.playergoard = 1000;
        Do("wait 3");
        // With guard 1000 the next strike is resisted and health holds.
        Assert.Contains("抵抗", Tips());
        Assert.Equal(300 - (enemy.enemypower - 10), Room.playerhealth);
    }

    [Fact]
    public void TheHerosHitsKnockAnEnemyBackAndItsDeathCountsAndDrops()
    {
        StartRoom("Xiaobu");
        Room.playergoard = 1000;
        EnemyFather enemy = Near<EnemyFather>(12);
        if (enemy.transform.position.x < 0) Do("hold Canvas/leftButton 0.05");
        Room.playerblue = 0;
        int health = enemy.enemyhealth;
        Do("click Canvas/AttackButton", "wait 0.1");
        // The button attack deals power 50 less the enemy's guard and knocks the enemy back.
        Assert.Equal(health - (50 - enemy.enemygoard), enemy.enemyhealth);
        Assert.True(Mathf.Abs(enemy.GetComponent<Rigidbody2D>().velocity.x) > 0);
        int hits = 1;
        while (enemy != null)
        {
            Do("key J", "wait 0.4");
            hits++;
            Assert.True(hits < 20);
        }
        Assert.Equal(1, Room.killNum);
        Assert.Equal(1, Room.playerexp);
        // Energy starts at 0 and grows with the hits, and the bounds allow from 4 up to hits + 2.
        Assert.InRange(Room.playerblue, 4, hits + 2);
        // Exactly one pickup drops, tagged Gold, Soda, Drug or Pill.
        Assert.Single(All<Rigidbody2D>(), b => new[] { "Gold", "Soda", "Drug", "Pill" }.Contains(b.gameObject.tag));
    }

    [Fact]
    public void PickupsGiveGoldEnergyHealthAndExp()
    {
        StartRoom("Xiaobu");
        ManagerVars vars = ManagerVars.GetManagerVars();
        Room.playerblue = 0;
        Room.playerhealth = 280;
        foreach (GameObject prop in vars.Prop) Object.Instantiate(prop, Hero.transform.position, Quaternion.identity);
        Do("wait 0.1");
        // All the pickups together take gold from 5 to 6, energy from 0 to 50 and exp from 0 to 3,
        // and raise health from 280 to 300. Gold and Pill bodies are gone once collected.
        Assert.Equal((6, 50, 300, 3), (Room.goldnum, Room.playerblue, Room.playerhealth, Room.playerexp));
        Assert.DoesNotContain(All<Rigidbody2D>(), b => b.gameObject.tag == "Gold" || b.gameObject.tag == "Pill");

        Room.playerhealth = 100;
        Object.Instantiate(vars.Prop[2], Hero.transform.position, Quaternion.identity);
        Do("wait 0.1");
        // Prop[2] alone heals 30, from 100 to 130, so health above stopped at 300 instead of 310.
        Assert.Equal(130, Room.playerhealth);
    }

    [Fact]
    public void AHundredExpGivesALevelWithItsStats()
    {
        StartRoom("Xiaobu", exp: 98);
        Object.Instantiate(ManagerVars.GetManagerVars().Prop[3], Hero.transform.position, Quaternion.identity);
        Do("wait 0.1");
        // 98 exp plus 3 from Prop[3] makes 101, so one level up at 100 leaves 1 exp. Level-2 stats
        // are 372 health, 64 power and 12 guard.
        Assert.Equal((2, 1), (Room.playerlevel, Room.playerexp));
        Assert.Equal((372, 64, 12), (Room.playerhealth, Room.playerpower, Room.playergoard));
        Assert.Contains("等级提升", Tips());
    }
}
