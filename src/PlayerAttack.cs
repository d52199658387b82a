/*
 * A player hit zone: each Enemy- or Boss-tagged collider it enters takes playerpower times Mult,
 * truncated to int, with Force and High passed along, and each hit adds one to RoomManager's
 * playerblue. Mult, Force and High are public so other code can retune each hit.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{

    public float Mult = 1f;
    public int Force = 100;
    public int High = 100;

    public Collider2D attackColl;

    public RoomManager roomManager;
    // Start is called before the first frame update
    
    void Start()
    {
        // RoomManager is found through the object named GameManager, which must exist in the
        // scene.
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        attackColl = GetComponent<Collider2D>();
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.gameObject.CompareTag("Enemy")){
            roomManager.playerblue += 1;
            // An Enemy-tagged collider must carry EnemyFather, and a Boss-tagged one BossFather,
            // because the result of GetComponent is used directly.
            collision.GetComponent<EnemyFather>().Hit((int)(roomManager.playerpower*Mult), transform, Force, High);
        }
        if(collision.gameObject.CompareTag("Boss")){
            roomManager.playerblue += 1;
            collision.GetComponent<BossFather>().Hit((int)(roomManager.playerpower*Mult), transform, Force, High);
        }
    }
}
