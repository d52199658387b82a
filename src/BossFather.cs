/*
 * Shared base for boss enemies. StartEnemy caches components and scene objects, and copies the
 * bosshealth, bosspower and bossgoard values that EnemyManager.LoadBossData left on the manager,
 * so a subclass must call it in Start before anything uses rb, anim or roomManager. Hit applies
 * armour-reduced damage and knockback, then sets the hurt or death trigger. HurtTimer, AttackTimer
 * and DieTimer clear the flags that Hit and the attack code set, and DieTimer also hands out
 * rewards. The isAttack, isHurt and isDie flags are protected so subclass behaviour loops can
 * check them.
 */
using UnityEngine;

public class BossFather : MonoBehaviour
{
    protected BoxCollider2D coll;
    protected Rigidbody2D rb;
    protected Animator anim;
    protected EnemyManager em;

    public Transform playerTra;
    public ManagerVars vars;
    public RoomManager roomManager;

    public float moveSpeed;
    /// <summary>
    /// Offset from this boss to the player. Move reads it but never computes it, so the caller must
    /// refresh it first.
    /// </summary>
    protected Vector3 abs;
    protected float attackCD = 2f;
    public float a = 2f;
    /// <summary>
    /// Remaining prop drops. DieTimer decrements it, so with the default 1 only the first call
    /// drops a prop.
    /// </summary>
    public int c = 1;

    public int bosshealth;
    public int bosspower;
    public int bossgoard;

    public bool isMove;

    protected bool isDie;
    protected bool isHurt;
    protected bool isAttack;

    public void StartEnemy()
    {
        coll = GetComponent<BoxCollider2D>();
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        vars = ManagerVars.GetManagerVars();
        playerTra = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        em = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        bosshealth = em.bosshealth;
        bosspower = em.bosspower;
        bossgoard = em.bossgoard;
    }

    /// <summary>
    /// Walks toward the player only when the horizontal offset is more than 1.5 units, and flips
    /// localScale.x to face the walking direction.
    /// </summary>
    public virtual void Move()
    {

        if (abs.x > 1.5f)
        {
            isMove = true;
            transform.position = transform.position + Vector3.right * Time.deltaTime * moveSpeed;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (abs.x < -1.5f)
        {
            isMove = true;
            transform.position = transform.position + Vector3.left * Time.deltaTime * moveSpeed;
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// 怪物受击,（伤害，击发点的坐标，受击时的击退力度，击发角度）
    /// </summary>
    /// <param name="num"></param>
    /// <param name="tra"></param>
    /// <param name="force"></param>
    public void Hit(int num, Transform tra, int force, int high)
    {
        if (isDie)
        {
            return;
        }
        GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake(0f, 0);


        // While an attack is in progress the hit is refused. A tip text is shown, and no damage,
        // knockback or animation follows, though the camera shake above has already run.
        if (isAttack)
        {
            roomManager.TipText("抵抗", new Vector4(200, 0, 0, 255), this.transform);
            return;
        }
        // Armour is subtracted from the damage, with a floor of 1. For example, num 10 against
        // bossgoard 3 removes 7, and num 2 against 3 removes 1.
        if (num - bossgoard > 0)
        {
            bosshealth = bosshealth - (num - bossgoard);
            roomManager.TipText((num - bossgoard).ToString(), new Vector4(200, 0, 0, 255), this.transform);
        }
        else
        {
            bosshealth--;
            roomManager.TipText("1", new Vector4(200, 0, 0, 255), this.transform);
        }


        Vector3 side = new Vector3(tra.position.x - this.transform.position.x, tra.position.y - this.transform.position.y);

        // Knockback points away from the hit source: a source to the right (side.x > 0) pushes
        // left by force. high is added upward in both branches.
        if (side.x > 0)
        {
            rb.AddForce(new Vector3(-force, high));
        }
        else
        {
            rb.AddForce(new Vector3(force, high));
        }
        if (bosshealth <= 0)
        {
            isDie = true;
            anim.SetTrigger("isDie");
        }
        else
        {
            isHurt = true;
            anim.SetTrigger("hurting");
        }
    }
    /// <summary>
    /// 消失Timer
    /// </summary>
    public void DieTimer()
    {
        // Unity defers Destroy to the end of the frame, so the reward lines below still run and
        // this.transform.position is still valid.
        Destroy(this.gameObject);
        roomManager.killNum++;
        roomManager.playerblue = roomManager.playerblue + 2;

        // Integer Random.Range excludes the upper bound, giving an index from 0 to Prop.Count - 1.
        int propIndex = UnityEngine.Random.Range(0, vars.Prop.Count);

        if (c > 0)
        {
            c--;
            Destroy(Instantiate(vars.Prop[propIndex], this.transform.position, Quaternion.identity), 20f);
            roomManager.playerexp = roomManager.playerexp + 50;
            roomManager.roomUI.StopGame(true);
        }


    }
    /// <summary>
    /// 受伤Timer
    /// </summary>
    public void HurtTimer()
    {
        isHurt = false;
        anim.SetTrigger("idleing");
    }
    /// <summary>
    /// 攻击Timer
    /// </summary>
    public void AttackTimer()
    {
        isAttack = false;
        anim.SetTrigger("idleing");
    }
}
