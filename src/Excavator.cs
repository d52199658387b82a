/*
 * A moving hit zone slides horizontally, damages each Enemy- or Boss-tagged collider it enters,
 * and removes itself after eight seconds. Damage is RoomManager's playerpower scaled by Mult, and
 * each hit adds one to RoomManager's playerblue.
 */
using UnityEngine;

public class Excavator : MonoBehaviour
{

    public float Mult = 1f;
    public int Force = 100;
    public int High = 100;

    private float speed = 10f;
    public PolygonCollider2D coll;

    public RoomManager roomManager;

    void Awake(){
        // Detaching at Awake lets this object move on its own even though PlayerDali instantiates
        // it as a child of the player.
        transform.parent = null;
    }
    void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        coll = GetComponent<PolygonCollider2D>();
        // Facing comes from the x scale: 0.8 starts at x = -20 and moves right, and -0.8 starts at
        // x = 20 and moves left. Any other scale leaves the position alone and Update moves
        // nothing.
        if(transform.localScale.x == 0.8f){
            transform.position = new Vector3(-20, -0.8f, 0);
        }
        else if(transform.localScale.x == -0.8f){
            transform.position = new Vector3(20, -0.8f, 0);
        }

        Destroy(gameObject, 8f);
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.localScale.x == 0.8f){
            transform.position += Vector3.right * Time.deltaTime * speed;
        }
        else if(transform.localScale.x == -0.8f){
            transform.position += Vector3.left * Time.deltaTime * speed;
        }
    }

    void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision.gameObject.CompareTag("Enemy")){
            roomManager.playerblue += 1;
            // The int cast truncates, so playerpower 25 times Mult 0.7 is 17.5 and deals 17.
            collision.GetComponent<EnemyFather>().Hit((int)(roomManager.playerpower*Mult), transform, Force, High);
        }
        if(collision.gameObject.CompareTag("Boss")){
            roomManager.playerblue += 1;
            collision.GetComponent<BossFather>().Hit((int)(roomManager.playerpower*Mult), transform, Force, High);
        }
    }
}
