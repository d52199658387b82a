/*
 * A projectile flies left or right at speed. On entering an Enemy- or Boss-tagged collider it
 * deals playerpower times Mult, adds one to playerblue and destroys itself. PlayerDiaochan sets
 * its speed, damage values and direction right after instantiating it.
 */
using UnityEngine;

public class PlayerBall : MonoBehaviour
{

    public float Mult = 1f;
    public int Force = 100;
    public int High = 100;

    public float speed = 5f;
    public bool ToRight = true;
    public Collider2D attackColl;

    public RoomManager roomManager;

    void Awake(){
        // Unparenting at Awake keeps the ball from following the player that spawned it.
        transform.parent = null;
    }
    void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        attackColl = GetComponent<PolygonCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

        // ToRight is read every frame, so changing it mid-flight reverses the ball.
        if(ToRight){

            transform.position += Vector3.right * Time.deltaTime * speed;
        }
        else if(!ToRight){
            transform.position += Vector3.left * Time.deltaTime * speed;
        }
    }

    void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.gameObject.CompareTag("Enemy")){
            roomManager.playerblue += 1;
            // The int cast truncates, so playerpower 7 with Mult 1.8 gives 12.6 and deals 12.
            collision.GetComponent<EnemyFather>().Hit((int)(roomManager.playerpower*Mult), transform, Force, High);
            Destroy(gameObject);
        }
        if(collision.gameObject.CompareTag("Boss")){
            roomManager.playerblue += 1;
            collision.GetComponent<BossFather>().Hit((int)(roomManager.playerpower*Mult), transform, Force, High);
            Destroy(gameObject);
        }
    }
}
