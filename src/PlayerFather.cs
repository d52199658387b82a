/*
 * Shared behaviour for the playable characters. A subclass calls SetStart from its Start to cache
 * components and scene objects, and calls InputGame from its Update to turn J, Space, K, L and H
 * into an attack, a jump request and three skills. FixedUpdate then checks ground contact and
 * applies movement from h and any pending jump. The isattack flag is set by the attack and skill
 * methods and cleared by AttackTimer; until then it blocks movement and new actions. Hit and the
 * pickup collisions read and write health, energy, gold and experience on the scene's RoomManager
 * rather than on this object.
 */
using System.Collections;
using UnityEngine;

public class PlayerFather : MonoBehaviour
{
    //--------定义变量-------------
    protected ManagerVars vars;
    protected Animator anim;
    protected Rigidbody2D rb;
    protected CapsuleCollider2D coll;
    protected Transform castPoint;
    protected RoomManager roomManager;

    public PlayerAttack skillOneColl;
	public PlayerAttack skillTwoColl;
    public PlayerAttack skillThreeColl;
    public GameObject skillThreeBG;

    private LayerMask ground;

    protected float targetScaleX = 1f;

    public int jumpnum = 1;
    protected float movespeed = 5;
    protected float jumpheight = 600;

    protected bool ismove = false;

    //标记是否正在攻击
    public bool isattack = false;

    //标记是否死亡
    public bool isDie = false;

    //标记是否落地
    public bool isGround;

    //标记是否Jump
    public bool isJump;

    //标记是否按下跳跃
    public bool jumpPressed;

    public float h;

    /// <summary>
    /// Must run before FixedUpdate first uses castPoint and roomManager. Each Find looks up a scene
    /// object by name, so the three skill colliders and SkillThreeBG must exist when the player
    /// spawns.
    /// </summary>
    protected void SetStart()
    {
        skillOneColl = GameObject.Find("skillOneColl").GetComponent<PlayerAttack>();
        skillTwoColl = GameObject.Find("skillTwoColl").GetComponent<PlayerAttack>();
        skillThreeColl = GameObject.Find("skillThreeColl").GetComponent<PlayerAttack>();
        vars = ManagerVars.GetManagerVars();
        ground = LayerMask.GetMask("Ground");
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        coll = GetComponent<CapsuleCollider2D>();
        castPoint = transform.Find("CastPoint");
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        skillThreeBG = GameObject.Find("SkillThreeBG");
    }

    //检测人物移动
    private void FixedUpdate()
    {
        // Grounded means a circle of radius 0.1 at the CastPoint child overlaps something on the
        // Ground layer.
        isGround = Physics2D.OverlapCircle(castPoint.position, 0.1f, ground);

        Move();
        Jump();
    }

    //操作
    protected void InputGame()
    {
        // The attack key is ignored during another action; the skill keys call their methods
        // regardless and rely on the overrides to reject them.
        if (Input.GetKeyDown(KeyCode.J) && (!isattack))
        {
            Attack();
        }

        // Space only records the request; Jump consumes it in the next FixedUpdate.
        if (Input.GetKeyDown(KeyCode.Space) && (jumpnum > 0))
        {
            jumpPressed = true;
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            SkillOne();
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            SkillTwo();
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            SkillThree();
        }
    }
    //移动
    public void Move()
    {  
        if (isDie == true) return;
        if (roomManager.Pause == true) return;

        if (isattack == true)
            return;

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the body moves h × movespeed
        // units per second. The sign of h picks the facing by mirroring localScale.x.
        if (h != 0 &&(isattack == false))
        {
            ismove = true;
            transform.position += Vector3.right * h * Time.deltaTime * movespeed;

            if (h < 0)
            {
                transform.localScale = new Vector3(-targetScaleX, targetScaleX, 1f);
                anim.SetBool("moveing", true);
            }
            else if (h > 0)
            {
                transform.localScale = new Vector3(targetScaleX, targetScaleX, 1f);
                anim.SetBool("moveing", true);
            }
        }
        // Equivalent to -0.1 < h < 0.1, so an input with magnitude below 0.1 still moves the body
        // but turns the moving animation off.
        if ((h < 0.1f && h >= 0f) || (h > -0.1f && h <= 0f))
        {
            anim.SetBool("moveing", false);
            ismove = false;
        }
    }
    
    //跳
    public void Jump()
    {
        if (isDie == true) return;
        if (roomManager.Pause == true) return;

        // Touching ground restores the single jump charge and clears isJump.
        if (isGround == true)
        {
            jumpnum = 1;
            isJump = false;
        }

        // The second branch gives one more push while isJump is still set from a ground jump. A
        // request made in the air without a ground jump matches neither branch and stays pending
        // until the body lands.
        if (jumpPressed == true && isGround == true)
        {
            isJump = true;

            rb.AddForce(new Vector3(0, jumpheight, 0));
            jumpnum--;

            jumpPressed = false;
        }
        else if (jumpPressed == true && isJump == true)
        {
            rb.AddForce(new Vector3(0, jumpheight, 0));
            jumpnum--;

            jumpPressed = false;
        }
    }

    //攻击冷却
    public IEnumerator AttackTimer(float attackCD)
    {
        // The caller chooses the duration; isattack stays true until it elapses, and that is what
        // blocks movement and further actions.
        yield return new WaitForSeconds(attackCD);
        isattack = false;
        anim.SetTrigger("idleing");
    }

    //攻击
    public virtual void Attack()
    {
        isattack = true;
        anim.SetTrigger("attacking");
    }
    //一技能
    public virtual void SkillOne()
    {
        isattack = true;
        anim.SetTrigger("skill_one");
    }
    //二技能
    public virtual void SkillTwo()
    {
        isattack = true;
        anim.SetTrigger("skill_two");
    }
    //三技能
    public virtual void SkillThree()
    {
        isattack = true;
        anim.SetTrigger("skill_three");
    }

    /// <summary>
    /// 玩家收到攻击
    /// </summary>
    /// <param name="num"></param>
    /// <param name="tra"></param>
    /// <param name="force"></param>
    /// <param name="high"></param>
    public void Hit(int num, Transform tra, int force, int high)
    {
        if (isDie == true)
            return;

        // Damage is the incoming amount minus defence, so 50 against 10 defence takes 40. An
        // amount below defence takes nothing and shows the resist text, and an equal amount shows
        // 0.
        if (num - roomManager.playergoard >= 0)
        {
            roomManager.playerhealth -= (num - roomManager.playergoard);
            roomManager.TipText((num - roomManager.playergoard).ToString(), new Vector4(200, 0, 0, 255), transform);
        }
        else
        {
            roomManager.TipText("抵抗", new Vector4(200, 0, 0, 255), transform);
        }

        GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake(0, 0);
        Vector3 vec = new Vector3(tra.position.x - transform.position.x, tra.position.y - transform.position.y, 0);
        // vec.x > 0 means the source is to the right, so the push goes left; otherwise it goes
        // right.
        if (vec.x > 0)
        {
            rb.AddForce(new Vector3(-force, high, 0));
        }
        else
        {
            rb.AddForce(new Vector3(force, high, 0));
        }

        // Death stops the game through RoomUI; the isDie check at the top turns every later hit
        // into a no-op.
        if (roomManager.playerhealth <= 0)
        {
            anim.SetTrigger("dieing");
            isDie = true;
            roomManager.roomUI.StopGame(false);
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (isDie == true)
            return;

        if (collision.gameObject.CompareTag("Gold"))
        {
            roomManager.goldnum++;
            Destroy(collision.gameObject);
            roomManager.TipText("金币+1", new Vector4(200, 135, 0, 255), transform);
        }
        if (collision.gameObject.CompareTag("Soda"))
        {
            // Energy can go above 100 here; RoomManager.Update caps it back to 100.
            roomManager.playerblue += 50;
            Destroy(collision.gameObject);
            roomManager.TipText("能量+50%", new Vector4(0, 175, 200, 255), transform);
        }
        if (collision.gameObject.CompareTag("Drug"))
        {
            // Heals a tenth of max health (integer division) but not past the maximum. With max
            // 445 and current 400, the gap of 45 reaches 44, so health becomes 444; with current
            // 420 it is set to 445.
            if(roomManager.playermaxhealth-roomManager.playerhealth>= roomManager.playermaxhealth / 10)
            {
                roomManager.playerhealth += roomManager.playermaxhealth / 10;
            }
            else
            {
                roomManager.playerhealth = roomManager.playermaxhealth;
            }

            Destroy(collision.gameObject);
            roomManager.TipText("血量+10%", new Vector4(0, 255, 0, 255), transform);
        }

        if (collision.gameObject.CompareTag("Pill"))
        {
            // RoomManager.Update turns each 100 experience into a level.
            roomManager.playerexp += 3;
            Destroy(collision.gameObject);
            roomManager.TipText("经验+3", new Vector4(255,255,255,255), transform);
        }
    }
}
