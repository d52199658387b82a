/*
 * Boss projectile that rises for one second, then launches once toward where the player is at that
 * moment and damages the player on contact. If it hits nothing, it is destroyed after 5 seconds.
 */
using UnityEngine;

public class Pepper : MonoBehaviour
{
    private Collider2D coll;
    private Rigidbody2D rb;

    public Vector3 abs;
    public Transform playerTra;

    public float t;
    private float upSpeed = 1f;
    private float upTime = 1f;
    private bool canGo = true;
    public int Power;

    private void Awake()
    {
        // Detaching from the spawner keeps the boss's movement and flips from moving or mirroring
        // the shot.
        transform.parent = null;
    }

    private void Start()
    {
        playerTra = GameObject.FindWithTag("Player").transform;
        coll = GetComponent<Collider2D>();
        rb = GetComponent<Rigidbody2D>();
        Destroy(this.gameObject, 5f);
        abs = new Vector3(playerTra.position.x - this.transform.position.x, playerTra.position.y - this.transform.position.y, 1);
    }

    private void Update()
    {
        upTime = upTime - Time.deltaTime;
        if (upTime > 0)
        {
            transform.position = transform.position + Vector3.up * Time.deltaTime * upSpeed;
        }
        // canGo makes sure the launch happens only once.
        if (upTime <= 0 && canGo == true)
        {
            Go();
            canGo = false;
        }
    }

    public void Go()
    {
        abs = new Vector3(playerTra.position.x - this.transform.position.x, playerTra.position.y - this.transform.position.y, 1);
        if (Mathf.Abs(abs.x) < 3f && Mathf.Abs(abs.y) < 3f)
        {
            // Close shots are tripled: an offset of (2, 1) gives velocity (6, 3), while (6, 1) is
            // used as is, so otherwise speed grows with distance.
            rb.velocity=new Vector2(abs.x * 3, abs.y * 3);
        }
        else
        {
            rb.velocity = new Vector2(abs.x, abs.y);
        }        
        float angle = Mathf.Atan2(abs.y, abs.x) * Mathf.Rad2Deg;
        if (abs.x > 0)
        {
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        else
        {
            // For leftward shots the x scale is also flipped after the rotation.
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // A force and a height of 100 are passed to the player's Hit.
            collision.gameObject.GetComponent<PlayerFather>().Hit(Power, this.transform, 100, 100);
            Destroy(this.gameObject);
        }
    }
}
