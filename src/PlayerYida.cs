/*
 * Character whose normal attack and second skill fire projectiles from vars.PlayerBall. Its first
 * and third skills configure skillOneColl and skillThreeColl, as the other character does. Skills
 * cost 10, 15 and 30 energy. Every action is rejected while the player is dead, the game is paused
 * or another action is running, and energy is deducted only after the checks pass.
 */
using UnityEngine;
using UnityEngine.UI;

//益达
public class PlayerYida : PlayerFather
{
    private int skillOneBlue = 10;
    private int skillTwoBlue = 15;
    private int skillThreeBlue = 30;

    private void Start()
    {
        SetStart();

        // Writes 6, 7 and 8 into the room manager's one, two and three fields.
        roomManager.one = 6;
        roomManager.two = 7;
        roomManager.three = 8;
    }

    private void Update()
    {
        InputGame();
    }

    //--------攻击-----------
    public override void Attack()
    {
        if (isDie == true)
            return;
        if (roomManager.Pause == true) return;

        if (isattack == true)
            return;

        base.Attack();
        StartCoroutine(AttackTimer(0.542f));

        // The projectile is spawned as a child of the player, so it moves with the player while it
        // lives; it is destroyed after 1 second.
        GameObject go = Instantiate(vars.PlayerBall[1], transform);

        Destroy(go, 1);

        // Direction is flipped only when the scale is exactly -1, the value Move sets when facing
        // left.
        if (transform.localScale.x == -1)
        {
            go.GetComponent<PlayerBall>().ToRight = false;
        }
    }


    //--------一技能-----------
    public override void SkillOne()
    {
        if (isDie == true)
            return;
        if (roomManager.Pause == true) return;

        if (isattack == true)
            return;

        if (roomManager.playerblue < skillOneBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        base.SkillOne();
        StartCoroutine(AttackTimer(0.792f));

        roomManager.playerblue -= skillOneBlue;

        skillOneColl.Mult = 1.5f;
        skillOneColl.Force = 100;
        skillOneColl.High = 100;
    }

    //--------二技能-----------
    public override void SkillTwo()
    {
        if (isDie == true)
            return;
        if (roomManager.Pause == true) return;

        if (isattack == true)
            return;

        if (roomManager.playerblue < skillTwoBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        // Only starts the animation and spends energy; the projectile itself is created by SkTwo.
        base.SkillTwo();
        StartCoroutine(AttackTimer(0.958f));

        roomManager.playerblue -= skillTwoBlue;
    }

    /// <summary>
    /// Spawns a projectile 0.3 below the player in world space, not parented, with speed 10, damage
    /// multiplier 2 and knockback 200 both ways. It faces the player's direction and is destroyed
    /// after 1 second.
    /// </summary>
    public void SkTwo()
    {
        Vector3 targetPos = transform.position + new Vector3(0, -0.3f, 0);
        GameObject go = Instantiate(vars.PlayerBall[2], targetPos, Quaternion.identity);
        go.GetComponent<PlayerBall>().speed = 10;
        go.GetComponent<PlayerBall>().Mult = 2;
        go.GetComponent<PlayerBall>().Force = 200;
        go.GetComponent<PlayerBall>().High = 200;
        if (transform.localScale.x == -1)
        {
            go.GetComponent<PlayerBall>().ToRight = false;
        }
        Destroy(go, 1);
    }

    //--------三技能-----------
    public override void SkillThree()
    {
        if (isDie == true)
            return;
        if (roomManager.Pause == true) return;

        if (isattack == true)
            return;

        if (roomManager.playerblue < skillThreeBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        base.SkillThree();
        StartCoroutine(AttackTimer(2.125f));

        roomManager.playerblue -= skillThreeBlue;

        // Uses the third background sprite, index 2.
        skillThreeBG.GetComponent<Image>().sprite = vars.SkillThreeBG[2];
        skillThreeBG.GetComponent<Animation>().Play();

        skillThreeColl.Mult = 1.2f;
        skillThreeColl.Force = 300;
        skillThreeColl.High = 100;
    }
}
