/*
 * Object that waits for a trigger contact with layer 12, then gains gravity and becomes solid, so
 * it falls and collides; it destroys itself 3 seconds later. On its first contact with layer 8 it
 * rolls left or right at random at speed 10, shakes the camera and makes the camera follow it for
 * 2.2 seconds. Any enemy it collides with takes 100 × roomLevel, and a boss takes 20 × roomLevel.
 */
using UnityEngine;

/// <summary>
/// 图腾
/// </summary>
public class Totem : MonoBehaviour
{
    private RoomManager roomManager;
    private Rigidbody2D rb;
    private CircleCollider2D coll;
    private BoxCollider2D boxColl;
    private int speed = 10;
    private int rollsLeft = 1;
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coll = GetComponent<CircleCollider2D>();
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 12)
        {
            rb.gravityScale = 8;
            // Turning off isTrigger is what lets OnCollisionEnter2D fire from now on.
            coll.isTrigger = false;
            Destroy(this.gameObject, 3);
        }
            
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            Debug.Log("翻滚的图腾");
            collision.gameObject.GetComponent<EnemyFather>().Hit(100* roomManager.roomLevel, transform, 200, 0);
        }
        else if (collision.gameObject.CompareTag("Boss"))
        {
            collision.gameObject.GetComponent<BossFather>().Hit(20 * roomManager.roomLevel, transform, 200, 0);
        }
        if (collision.gameObject.layer == 8)
        {
            // rollsLeft lets only the first layer-8 contact pick a roll direction. Later contacts keep the
            // current motion.
            if (rollsLeft > 0)
            {
                rollsLeft--;
                // Random.Range(0, 2) with ints yields 0 or 1, so left and right are equally
                // likely.
                if (Random.Range(0, 2) == 0)
                {
                    rb.velocity = new Vector2(speed, 0f);
                }
                else
                {
                    rb.velocity = new Vector2(-speed, 0f);
                }

                GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake(4, 2.5f);
                GameObject.Find("Main Camera").GetComponent<CameraFallow>().NewFallow(transform, 2.2f);
            }
        }
    }
}
