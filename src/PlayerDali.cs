/*
 * Dali's controller extends PlayerFather. Each action returns early while dead, paused or already
 * attacking, and a skill that lacks energy shows a tip and stops. Otherwise the skill runs the
 * base action, starts AttackTimer with its own duration, spends playerblue energy and sets Mult,
 * Force and High on that skill's hit zone. Skill two also pulls nearby enemy bodies toward Dali
 * for two seconds, and skill three shows Dali's background art and spawns an Excavator after half
 * a second. Start sets RoomManager's one, two and three to 3, 4 and 5; Diaochan uses 9 to 11.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDali : PlayerFather
{
    // Start is called before the first frame update

    

    void Start()
    {
        SetStart();
        roomManager.one = 3;
        roomManager.two = 4;
        roomManager.three = 5;
        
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
        // Energy is checked before base.SkillOne, so a failed cast plays nothing and costs
        // nothing: with 15 needed, 14 energy only shows the tip.
        if(roomManager.playerblue < skillOneBlue){
            roomManager.TipText("能量不足", new Vector4(255, 255 ,255 ,255), transform);
            return;
        }
        base.SkillOne();
        StartCoroutine(AttackTimer(0.792f));

        roomManager.playerblue -= skillOneBlue;

        skillOneColl.Mult = 0.8f;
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
        StartCoroutine(AttackTimer(0.708f));
        roomManager.playerblue -= skillTwoBlue;
        skillTwoColl.Mult = 2;
        skillTwoColl.Force = 300;
        skillTwoColl.High = 200;

        StartCoroutine(SkTwo());
    }

    IEnumerator SkTwo(){
        float t = 2;
        while(true){
            t -= Time.deltaTime;
            if(t <= 0){
                break;
            }
            // Each frame for two seconds, every collider on the EnemyBody layer within radius 10
            // moves horizontally toward Dali. Zeroing y after normalizing keeps the pull flat and
            // caps it at one unit per second, so a target mostly above or below Dali moves more
            // slowly.
            Collider2D[] coll = Physics2D.OverlapCircleAll(transform.position,10,1 << LayerMask.NameToLayer("EnemyBody"));

            for(int i = 0; i < coll.Length; i++){
                Vector2 dir = (transform.position - coll[i].transform.position).normalized;

                dir.y = 0;
                coll[i].transform.Translate(dir * Time.deltaTime);

            }

            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake(0,0);
    }

    public override void SkillThree(){

        if(isDie || roomManager.Pause || isattack) return;
        if(roomManager.playerblue < skillThreeBlue){
            roomManager.TipText("能量不足", new Vector4(255, 255 ,255 ,255), transform);
            return;
        }
        base.SkillThree();
        StartCoroutine(AttackTimer(1.292f));
        roomManager.playerblue -= skillThreeBlue;
        // Index 1 of SkillThreeBG is Dali's art; Diaochan uses index 3.
        skillThreeBG.GetComponent<Image>().sprite = vars.SkillThreeBG[1];
        skillThreeBG.GetComponent<Animation>().Play();
        skillThreeColl.Mult = 3f;
        skillThreeColl.Force = 300;
        skillThreeColl.High = 100;

        StartCoroutine(SKThree());
    }
    IEnumerator SKThree(){ 
        yield return new WaitForSeconds(0.5f);
        // Excavator detaches itself at Awake and picks its own start point from its x scale. Its
        // Mult, High and Force are set here, before its Start and any trigger contact.
        GameObject go = Instantiate(vars.PlayerBall[0], transform);
        go.GetComponent<Excavator>().Mult = 0.7f;
        go.GetComponent<Excavator>().High = 150;
        go.GetComponent<Excavator>().Force = 150;
    }

    /// <summary>
    /// These are the energy costs, checked against and subtracted from RoomManager's shared
    /// playerblue, which hit zones raise by one per hit.
    /// </summary>
    int skillOneBlue = 15;
    int skillTwoBlue = 15;
    int skillThreeBlue = 30;

}
