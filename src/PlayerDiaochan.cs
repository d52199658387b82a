/*
 * Diaochan's controller extends PlayerFather and uses the same early-return guards as Dali (dead,
 * paused, already attacking) and the same hit-zone setup. Skill one trades health for energy: it
 * needs more than 50 health, takes a tenth of current health and adds 30 energy. Skills two and
 * three spend energy, and skill three also shows Diaochan's background art. SkThree fires a
 * PlayerBall in the facing direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDiaochan : PlayerFather
{
    // Start is called before the first frame update

    

    void Start()
    {
        SetStart();
        roomManager.one = 9;
        roomManager.two = 10;
        roomManager.three = 11;
    }

    void Update()
    {

        InputGame();

    }

    public override void Attack(){

        if(isDie || roomManager.Pause || isattack)  return;
        base.Attack();
        StartCoroutine(AttackTimer(0.458f));
    }

    public override void SkillOne(){

        if(isDie || roomManager.Pause || isattack) return;
        // At exactly 50 health the skill is refused, while 51 passes.
        if(roomManager.playerhealth <= 50){
            roomManager.TipText("血量不足", new Vector4(255, 255 ,255 ,255), transform);
            return;
        }
        base.SkillOne();
        StartCoroutine(AttackTimer(0.708f));

        // This skill adds skillOneBlue to energy rather than spending it.
        roomManager.playerblue += skillOneBlue;

        // The cost is a tenth of current health, so it shrinks as health falls.
        roomManager.playerhealth -= roomManager.playerhealth/10;

        roomManager.TipText("盐汽水之力", new Vector4(0,175,200,255), transform);

        skillOneColl.Mult = 1.1f;
        skillOneColl.Force = 100;
        skillOneColl.High = 100;
    }

    public override void SkillTwo(){

        if(isDie || roomManager.Pause || isattack) return;
        if(roomManager.playerblue < skillTwoBlue){
            roomManager.TipText("能量不足", new Vector4(255, 255 ,255 ,255), transform);
            return;
        }
        base.SkillTwo();
        StartCoroutine(AttackTimer(0.875f));
        roomManager.playerblue -= skillTwoBlue;
        skillTwoColl.Mult = 2;
        skillTwoColl.Force = 230;
        skillTwoColl.High = 200;
    }

    public override void SkillThree(){

        if(isDie || roomManager.Pause || isattack) return;
        if(roomManager.playerblue < skillThreeBlue){
            roomManager.TipText("能量不足", new Vector4(255, 255 ,255 ,255), transform);
            return;
        }
        base.SkillThree();
        StartCoroutine(AttackTimer(1.042f));
        roomManager.playerblue -= skillThreeBlue;
        skillThreeBG.GetComponent<Image>().sprite = vars.SkillThreeBG[3];
        skillThreeBG.GetComponent<Animation>().Play();
        skillThreeColl.Mult = 1f;
        skillThreeColl.Force = 150;
        skillThreeColl.High = 150;
        
    }
    public void SkThree(){
        GameObject go = Instantiate(vars.PlayerBall[3], transform.position, new Quaternion(0,0,0,0));
        go.GetComponent<PlayerBall>().speed = 10;
        go.GetComponent<PlayerBall>().Mult = 1.8f;
        go.GetComponent<PlayerBall>().Force = 150;
        go.GetComponent<PlayerBall>().High = 150;
        // Only an x scale of exactly -1 counts as facing left: the ball is then flipped and sent
        // left, otherwise it keeps flying right.
        if(transform.localScale.x == -1){
            go.GetComponent<PlayerBall>().ToRight = false;
            go.transform.localScale = new Vector3(-1,1,1);
        }
        // At speed 10 with a one-second lifetime, the ball covers at most 10 units, and less if it
        // hits something and destroys itself first.
        Destroy(go, 1);
    }

    /// <summary>
    /// Skill one's value is an energy gain; the other two are costs.
    /// </summary>
    int skillOneBlue = 30;
    int skillTwoBlue = 10;
    int skillThreeBlue = 30;

}
