/*
 * Attack hitbox on a child of an enemy. When its trigger touches the Player-tagged collider, it
 * deals the parent EnemyFather's enemypower through PlayerFather.Hit, passing zero force and zero
 * height.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    public PolygonCollider2D attackColl;
    public GameObject enemy;

    private void Start()
    {
        attackColl = GetComponent<PolygonCollider2D>();
        enemy = transform.parent.gameObject;
    }

    private void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("打到玩家");
            collision.GetComponent<PlayerFather>().Hit(enemy.GetComponent<EnemyFather>().enemypower, this.transform,0,0);
        }
    }
}
