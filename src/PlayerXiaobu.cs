/*
 * Character whose three skills cost 10, 20 and 30 energy. Each override rejects the action while
 * the player is dead, the game is paused or another action is running, and rejects skills when
 * energy is short. Only then does it call the base method, which sets isattack and fires the
 * animation. It next starts AttackTimer with a fixed duration, deducts energy, and writes the
 * damage multiplier and knockback into the matching PlayerAttack collider.
 */
using UnityEngine;
using UnityEngine.UI;

//小布
public class PlayerXiaobu : PlayerFather
{
    private int skillOneBlue = 10;
    private int skillTwoBlue = 20;
    private int skillThreeBlue = 30;

    private void Start()
    {
        SetStart();
       

        // Writes 0, 1 and 2 into the room manager's one, two and three fields.
        roomManager.one = 0;
        roomManager.two = 1;
        roomManager.three = 2;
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
        StartCoroutine(AttackTimer(0.292f));
    }

    //--------一技能-----------
    public override void SkillOne()
    {
        if (isDie == true)
            return;
        if (roomManager.Pause == true) return;

        if (isattack == true)
            return;

        // Energy is deducted only after every check passes, so a rejected skill costs nothing.
        if (roomManager.playerblue < skillOneBlue)
        {
            roomManager.TipText("能量不足", new Vector4(255, 255, 255, 255), transform);
            return;
        }

        base.SkillOne();
        StartCoroutine(AttackTimer(0.917f));

        roomManager.playerblue -= skillOneBlue;

        skillOneColl.Mult = 1.2f;
        skillOneColl.Force = 200;
        skillOneColl.High = 200;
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

        base.SkillTwo();
        StartCoroutine(AttackTimer(0.875f));

        roomManager.playerblue -= skillTwoBlue;

        // localScale.x is ±1 as set by Move, so the dash pushes 500 in the facing direction.
        rb.AddForce(new Vector2(500*transform.localScale.x, 0));

        skillTwoColl.Mult = 0.5f;
        skillTwoColl.Force = 80;
        skillTwoColl.High = 100;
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
        
        // Uses the first background sprite, index 0.
        skillThreeBG.GetComponent<Image>().sprite = vars.SkillThreeBG[0];
        skillThreeBG.GetComponent<Animation>().Play();

        skillThreeColl.Mult = 5f;
        skillThreeColl.Force = 300;
        skillThreeColl.High = 100;
    }
}
