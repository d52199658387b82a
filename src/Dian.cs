/*
 * Trigger volume that damages and relocates whatever enters it. Enemies and bosses take 5 ×
 * roomLevel and are moved to the fixed point (6.6, 4.5, 0). The player loses an eighth of max
 * health and is returned to the room's playerpoint.
 */
using UnityEngine;

public class Dian : MonoBehaviour
{
    private RoomManager roomManager;
    private EnemyManager enemyManager;
    private BoxCollider2D boxColl;
    private void Start()
    {
        boxColl = GetComponent<BoxCollider2D>();
        roomManager = GameObject.Find("GameManager").GetComponent<RoomManager>();
        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // Damage scales with room level, so roomLevel 3 gives 15; the move to the fixed point
            // happens after the hit.
            collision.gameObject.GetComponent<EnemyFather>().Hit(5* roomManager.roomLevel, transform, 0, 200);
            collision.gameObject.transform.position = new Vector3(6.6f, 4.5f, 0);
         }
        else if (collision.gameObject.CompareTag("Boss"))
        {
            collision.gameObject.GetComponent<BossFather>().Hit(5 * roomManager.roomLevel, transform, 0, 200);
            collision.gameObject.transform.position = new Vector3(6.6f, 4.5f, 0);
        }
        else if (collision.gameObject.CompareTag("Player"))
        {
            // Integer division, so a max health of 445 gives 55; PlayerFather.Hit then subtracts
            // defence and pushes the player 300 horizontally away from this object, with no
            // vertical push.
            collision.gameObject.GetComponent<PlayerFather>().Hit(roomManager.playermaxhealth/8, transform, 300, 0);
            collision.gameObject.transform.position = roomManager.playerpoint.position;
        }

    }
}
