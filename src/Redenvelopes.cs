/*
 * Falling envelope hazard. On Start it moves itself to a random point with x from -15 to 14 and y
 * from 10 to 15 (integer Range), and it lives 8 seconds. It hurts the player with its Power, Force
 * and High, and with CanDestroy set it also vanishes on touching layer 12 or 14.
 */
using UnityEngine;

public class Redenvelopes : MonoBehaviour
{
    public BoxCollider2D coll;
    public bool CanDestroy;
    public int Power = 0;
    public int High = 0;
    public int Force;

    private void Awake()
    {
        // Unparenting lets Start place it in world space regardless of the spawner.
        transform.parent = null;
    }

    private void Start()
    {
        coll = GetComponent<BoxCollider2D>();
        transform.position = new Vector3(UnityEngine.Random.Range(-15, 15),UnityEngine.Random.Range(10,16),0);
        Destroy(this.gameObject, 8f);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))//物体打中玩家后，销毁物体，同时对玩家造成伤害记录
        {
            collision.GetComponent<PlayerFather>().Hit(Power,this.transform,Force, High);
            Destroy(this.gameObject);
        }
        if (CanDestroy)
        {
            if (collision.gameObject.layer == 14 || collision.gameObject.layer == 12)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
