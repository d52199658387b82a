/*
 * Drives the room through GameTest's scripted holds, key presses and waits to check the Pepper
 * King boss and its panel, its pepper and red-envelope attacks, the totem and electric traps, and
 * three enemy kinds. Most tests raise the hero's guard to 1000 so that enemy strikes are resisted
 * during long waits. They lower it back to 10 just before a damage figure is read from the tips.
 * KillNearestEnemy serves the first test, where one more kill lifts the kill count to the three
 * that summons the boss.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossAndTrapTests : GameTest
{
    /// <summary>The hero faces the nearest enemy and strikes until it has died.</summary>
    static void KillNearestEnemy()
    {
        EnemyFather enemy = Near<EnemyFather>(20);
        // Facing is the sign of localScale.x, so a negative product means the enemy is behind the
        // hero. Facing right (1) with the enemy 3 units to the left gives -3, and a 0.05 s tap on
        // the left button turns the hero round.
        if ((enemy.transform.position.x - Hero.transform.position.x) * Hero.transform.localScale.x < 0)
        {
            Do(Hero.transform.localScale.x > 0 ? "hold Canvas/leftButton 0.05" : "hold Canvas/rightButton 0.05");
        }
        for (int i = 0; enemy != null; i++)
        {
            // Caps the loop at 20 strikes of 0.4 s each, so an enemy that never dies fails the
            // test instead of hanging it.
            Assert.True(i < 20);
            Do("key J", "wait 0.4");
        }
    }

    [Fact]
    public void ThePepperKingComesAtMaxKillWithItsBarAndJumpsTowardTheHero()
    {
        StartRoom("Xiaobu");
        Room.playergoard = 1000;
        // With two kills already counted, the kill below makes three, the count that brings the
        // boss.
        Room.killNum = 2;
        KillNearestEnemy();
        Do("wait 0.2");
        BossPepperKing boss = All<BossPepperKing>().Single();
        Assert.Equal("point1", boss.transform.parent.name);
        Assert.Equal("bosspanel_appear", State("Canvas/BossPanel"));
        Assert.Equal("辣酱大魔王", TextOf("BossPanel/nameText"));
        Assert.Equal("icon_pepperking", Find<Image>("BossPanel/bossIcon").sprite.name);
        Assert.Equal("1200", TextOf("BossPanel/redSlider/redText"));
        // At its full 1200 health the boss bar shows full.
        Assert.Equal(1f, Find<Slider>("BossPanel/redSlider").value);

        Rigidbody2D body = boss.GetComponent<Rigidbody2D>();
        WaitUntil(() => body.velocity.y > 1, 60);
        // A positive product means the boss's horizontal velocity points toward the hero.
        Assert.True(body.velocity.x * (Hero.transform.position.x - boss.transform.position.x) > 0);
    }

    [Fact]
    public void TheBossFiresAHomingPepperAndRainsRedEnvelopes()
    {
        StartWithBoss();
        WaitUntil(() => All<Pepper>().Any(), 60);
        Pepper pepper = All<Pepper>().Single();
        // Guard drops back to 10 so that the pepper's hit shows up in the tips as damage.
        Room.playergoard = 10;
        WaitUntil(() => pepper == null, 5);
        // 55 less the guard of 10 gives the expected 45.
        Assert.Contains((55 - 10).ToString(), Tips());

        Room.playergoard = 1000;
        // Guard goes up again so the hero outlasts the wait for all 11 envelopes.
        WaitUntil(() => All<Redenvelopes>().Length == 11, 60);
        Room.playergoard = 10;
        Do("wait 0.1");
        Redenvelopes red = All<Redenvelopes>().OrderBy(r => Mathf.Abs(r.transform.position.x - Hero.transform.position.x)).First();
        float dx = red.transform.position.x - Hero.transform.position.x;
        // Holding for |dx| / 5 less 0.05 s assumes a walking speed of 5 units a second, so the
        // hero stops about 0.25 units short of the envelope.
        Do((dx > 0 ? "hold Canvas/rightButton " : "hold Canvas/leftButton ") + (Mathf.Abs(dx) / 5 - 0.05f));
        WaitUntil(() => red == null, 8);
        // An envelope hits for 80% of 55: (int)(55 * 0.8f) is 44, and less guard 10 that gives 34.
        Assert.Contains(((int)(55 * 0.8f) - 10).ToString(), Tips());
    }

    [Fact]
    public void TheBossResistsWhileAttackingAndItsDeathClearsTheFloor()
    {
        BossPepperKing boss = StartWithBoss();
        WaitUntil(() => State("PepperKing(Clone)") == "PepperKing_attack", 30);
        // While the attack animation plays the boss resists, so a 500 hit leaves its health at
        // 1200.
        boss.Hit(500, Hero.transform, 0, 0);
        Assert.Contains("抵抗", Tips());
        Assert.Equal(1200, boss.bosshealth);

        Do("wait 1.5");
        WaitUntil(() => State("PepperKing(Clone)") != "PepperKing_attack", 30);
        boss.Hit(1300, Hero.transform, 0, 0);
        // Outside the attack the hit lands less 15. 1300 - 15 = 1285 leaves 1200 - 1285 = -85.
        // About a second later the boss is gone, the hero has 50 exp, and the cleared-floor panel
        // pauses the game.
        Assert.Equal(1200 - (1300 - 15), boss.bosshealth);
        Do("wait 1.1");
        Assert.True(boss == null);
        Assert.Equal(50, Room.playerexp);
        Assert.Equal("恭喜通关", TextOf("PausePanel/gameText"));
        Assert.Equal("pause_appear", State("Canvas/PausePanel"));
        Assert.True(Room.Pause);
    }

    [Fact]
    public void AnAttackDrawnWhilePausedIsDroppedAndDoesNotStopTheBossDying()
    {
        BossPepperKing boss = StartWithBoss();
        Do("click Canvas/PauseButton");
        // attack_index above zero shows the boss picked an attack during the pause, yet neither a
        // pepper nor an envelope may appear.
        WaitUntil(() => boss.attack_index > 0, 20);
        Do("wait 0.5");
        Assert.Empty(All<Pepper>());
        Assert.Empty(All<Redenvelopes>());

        Do("click PausePanel/StartButton");
        Rigidbody2D body = boss.GetComponent<Rigidbody2D>();
        WaitUntil(() => body.velocity.y > 1, 60);
        Do("wait 1");
        // After resuming and jumping, a 1300 hit kills the boss, and no pepper is left behind.
        boss.Hit(1300, Hero.transform, 0, 0);
        Do("wait 1.5");
        Assert.True(boss == null);
        Assert.Empty(All<Pepper>());
    }

    [Fact]
    public void TheTotemFallsOnAnEnemyAndRollsWhileTheCameraFollowsAndShakes()
    {
        StartRoom("Xiaobu");
        Room.playergoard = 1000;
        Do("hold Canvas/rightButton 0.7");
        EnemyFather enemy = null;
        // Takes the enemy standing between x 4.5 and 5.5, the one the totem should fall on.
        WaitUntil(() => (enemy = All<EnemyFather>().FirstOrDefault(e => e.transform.position.x > 4.5f && e.transform.position.x < 5.5f)) != null, 30);
        int health = enemy.enemyhealth;
        Transform totem = GameObject.Find("Totem").transform;
        Do("hold Canvas/rightButton 0.1", "wait 0.3");
        // The totem deals a flat 100, less the enemy's guard.
        Assert.Equal(health - (100 - enemy.enemygoard), enemy.enemyhealth);
        // The totem rolls at a speed of 10 either way, and a camera y away from -1 shows the
        // shake.
        Assert.Equal(10, Mathf.Abs(totem.GetComponent<Rigidbody2D>().velocity.x));
        Assert.True(Mathf.Abs(Camera.position.y + 1) > 0.01f);

        // The camera follows the totem, not the hero, for 2.2 s; averaged over a second, the shake evens out.
        Do("wait 0.5");
        float camera = 0, rolled = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.RunFrames(1);
            camera += Camera.position.x / 60;
            // The totem's x is clamped to ±8, the camera's x limit (seen at 8 in FightTests), so a
            // totem rolling past the edge still matches the camera.
            rolled += Mathf.Clamp(totem.position.x, -8, 8) / 60;
        }
        Assert.True(Mathf.Abs(camera - rolled) < Mathf.Abs(camera - Hero.transform.position.x));
        Do("wait 2");
        Assert.True(totem == null);
        // Once the totem is destroyed the camera is back on the hero at its resting height of -1.
        Assert.Equal(Hero.transform.position.x, Camera.position.x, 1);
        Assert.Equal(-1, Camera.position.y, 1);
    }

    [Fact]
    public void TheElectricTrapHurtsAndSendsTheHeroBackAndEnemiesAway()
    {
        StartRoom("Xiaobu", room: 1);
        Do("hold Canvas/rightButton 2.2");
        // The trap deals 300 / 8 = 37 in integer division, less guard 10, so health goes from 300
        // to 273. It also throws the hero back to somewhere between x -4 and 2.
        Assert.Equal(300 - (300 / 8 - 10), Room.playerhealth);
        Assert.InRange(Hero.transform.position.x, -4, 2);

        Room.playergoard = 1000;
        // Enemies that walk into the trap are thrown above y 3, land near x 5.5 to 7.5, and lose
        // health from their spawn value.
        WaitUntil(() => All<EnemyFather>().Any(e => e.transform.position.y > 3), 40);
        EnemyFather enemy = All<EnemyFather>().First(e => e.transform.position.y > 3);
        Assert.InRange(enemy.transform.position.x, 5.5f, 7.5f);
        Assert.True(enemy.enemyhealth < Find<EnemyManager>("EnemyManager").enemyhealth);
    }

    [Fact]
    public void BoomPepperHopsToTheHeroAndExplodes()
    {
        StartRoom("Xiaobu");
        Room.playergoard = 1000;
        WaitUntil(() => All<EnemyBoomPepper>().Any(), 60);
        EnemyBoomPepper boom = All<EnemyBoomPepper>().First();
        float start = Mathf.Abs(boom.transform.position.x - Hero.transform.position.x);
        Do("wait 1.5");
        // The boom pepper must have closed the distance to the hero within 1.5 s.
        Assert.True(Mathf.Abs(boom.transform.position.x - Hero.transform.position.x) < start);
        Room.playergoard = 10;
        WaitUntil(() => State(boom.transform.parent.name + "/BoomPepper(Clone)") == "BoomPapper_attack", 20);
        // With guard 10, the attack state ends in a strike for the pepper's power less 10, and the
        // pepper is destroyed.
        WaitUntil(() => Tips().Contains((boom.enemypower - 10).ToString()), 1);
        WaitUntil(() => boom == null, 2);
    }

    [Fact]
    public void EnemiesPatrolBelowAHeroOnThePlatformAndPillowJumpsAtIt()
    {
        StartRoom("Xiaobu");
        Room.playergoard = 1000;
        Do("hold Canvas/leftButton 0.3", "key Space", "hold Canvas/leftButton 0.4", "wait 0.5");
        // Walking left and jumping lands the hero on the platform at about height 1.3.
        Assert.Equal(1.3f, Hero.transform.position.y, 1);
        float hero = Hero.transform.position.x;
        // A value of (hero - x) * facing below -1.5 means the enemy faces away and is more than
        // 1.5 units past the hero, so it is patrolling and not chasing. Pillows are left out
        // because they jump.
        WaitUntil(() => All<EnemyFather>().Any(e => !(e is EnemyPillow) && (hero - e.transform.position.x) * e.transform.localScale.x < -1.5f), 40);
        EnemyPillow pillow = null;
        WaitUntil(() => (pillow = All<EnemyPillow>().FirstOrDefault()) != null, 40);
        WaitUntil(() => pillow.GetComponent<Rigidbody2D>().velocity.y > 1, 20);
        // The pillow's jump must start within 1.6 units of the hero's x.
        Assert.True(Mathf.Abs(pillow.transform.position.x - hero) <= 1.6f);
    }

    [Fact]
    public void PenLungesWhenItStrikes()
    {
        StartRoom("Xiaobu");
        Room.playergoard = 1000;
        WaitUntil(() => All<EnemyPen>().Any(), 60);
        EnemyPen pen = Near<EnemyPen>(20);
        Rigidbody2D body = pen.GetComponent<Rigidbody2D>();
        // A lunge shows as a speed above 3 in the pen's facing direction.
        WaitUntil(() => body.velocity.x * pen.transform.localScale.x > 3, 5);
    }
}
