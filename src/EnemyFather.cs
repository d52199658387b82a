/*
 * Shared base for regular enemies. StartEnemy caches components and copies the enemyhealth,
 * enemypower and enemygoard values that EnemyManager.LoadEnemyData set just before spawning, so
 * each enemy keeps the stats of its own spawn. Move chases the player, counts down the attack
 * timer and sets the attack trigger, while Hit applies damage and sets the hurt or death state.
 * HurtTimer, AttackTimer and DieTimer clear those states, and DieTimer also hands out rewards.
 * Subclasses call StartEnemy in Start and gate Move on isHurt, isDie, isAttack and
 * roomManager.Pause.
 */
using UnityEngine;

public class EnemyFather : MonoBehaviour
{
    protected Collider2D coll;
    protected Rigidbody2D rb;
    protected Animator anim;
    protected EnemyManager em;

    public Transform playerTra;
    public ManagerVars vars;
    public RoomManager roomManager;

    public float moveSpeed;
    protected Vector3 abs;
    protected float attackCD = 2f;
    /// <summary>
    /// Countdown to the next attack in seconds. It starts at 2 unless a subclass lowers it, and is
    /// reset to attackCD after each attack.
    /// </summary>
    public float a = 2f;
    public int c = 1;

    public int enemyhealth;
    public int enemypower;
    public int enemygoard;

    /// <summary>
    /// When set, Hit ignores all damage and knockback.
    /// </summary>
    protected bool isInvincible;
    public bool isMove;

    protected bool isDie;
    protected bool isHurt;
    protected bool isAttack;

    public float delayTime;// 乱跑随机数
    public void StartEnemy()
    {
        coll = GetComponent<Collider2D>();
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        vars = ManagerVars.GetManagerVars();
        playerTra = GameObject.FindWithTag("Player").transform;
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        em = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        enemyhealth = em.enemyhealth;
        enemypower = em.enemypower;
        enemygoard = em.enemygoard;
        // Integer Range gives 2 to 5 seconds before the first patrol turn.
        delayTime= UnityEngine.Random.Range(2, 6);
    }

    /// <summary>
    /// Reads abs without computing it, so callers must set it first.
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
        else if (abs.x <= 1.5f && abs.x >= -1.5f)
        {
            isMove = false;
            // The attack timer runs only while the player is within 1.5 units sideways and 1.2
            // units vertically. With a = 2, the attack fires after 2 seconds in range, then every
            // attackCD seconds.
            if (abs.y <= 1.2f && abs.y >= -1.2f)
            {
                a = a - Time.deltaTime;
                if (a <= 0)
                {
                    isAttack = true;
                    anim.SetTrigger("attacking");
                    a = attackCD;
                }
            }
        }
        anim.SetBool("isMove", isMove);
    }

    public void PatrolMove()
    {
        // Walks along localScale.x and reverses it every 2 to 5 seconds, so patrol direction and
        // facing always match.
        delayTime -= Time.deltaTime;
        if (delayTime <= 0)
        {
            delayTime = UnityEngine.Random.Range(2, 6);
           
            Vector2 scale = transform.localScale;
            scale.x *= -1;
            transform.localScale = scale;
        }
        isMove = true;
        transform.position = transform.position + Vector3.right * Time.deltaTime * moveSpeed*transform.localScale.x;
        anim.SetBool("isMove", isMove);
    }
    /// <summary>
    /// 怪物受击,（伤害，击发点的坐标，受击时的击退力度，击发角度）
    /// </summary>
    /// <param name="num"></param>
    /// <param name="tra"></param>
    /// <param name="force"></param>
    public void Hit(int num, Transform tra, int force,int high)
    {
        if (isInvincible)
        {
            return;
        }
        // Damage is num minus enemygoard, with a floor of 1; for example, 10 against 3 removes 7.
        if (num - enemygoard > 0)
        {
            enemyhealth = enemyhealth - (num - enemygoard);
            roomManager.TipText((num - enemygoard).ToString(), new Vector4(200, 0, 0, 255), this.transform);
        }
        else
        {
            enemyhealth--;
            roomManager.TipText("1", new Vector4(200, 0, 0, 255), this.transform);
        }
        GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake(0f, 0);

        Vector3 side = new Vector3(tra.position.x - this.transform.position.x, tra.position.y - this.transform.position.y);

        // Pushes away from the hit source, and high is added upward either way.
        if (side.x > 0)
        {
            rb.AddForce(new Vector3(-force, high));
        }
        else
        {
            rb.AddForce(new Vector3(force, high));
        }
        if (enemyhealth <= 0)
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
    /// 受伤Timer
    /// </summary>
    public void HurtTimer()
    {
        isHurt = false;
        anim.SetTrigger("idleing");
    }
    /// <summary>
    /// 消失Timer
    /// </summary>
    public void DieTimer()
    {
        // Destroy takes effect at the end of the frame, so the rewards and the prop spawn below
        // still use this object.
        Destroy(this.gameObject);
        roomManager.killNum++;
        roomManager.playerblue= roomManager.playerblue + 2;

        int propIndex= UnityEngine.Random.Range(0, vars.Prop.Count);

        if (c>0)
        {
            c--;
            // A dropped prop that is left alone is removed after 20 seconds.
            Destroy(Instantiate(vars.Prop[propIndex], this.transform.position, Quaternion.identity), 20f);
            roomManager.playerexp++;
        }
        
        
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
