/*
 * Chasing enemy that strikes quickly and often: its attack timer starts at 0.5 seconds and resets
 * to 1 second. It patrols when the player is more than 2 units away vertically.
 */
using UnityEngine;

public class EnemyShoes : EnemyFather
{
    private void Start()
    {
        StartEnemy();
        a = 0.5f;
        attackCD = 1f;
    }
    private void Update()
    {
        if (!isHurt && !isDie && !isAttack && !roomManager.Pause)
        {
            Move();
        }
    }
    public override void Move()
    {
        abs = new Vector3(playerTra.position.x - this.transform.position.x, playerTra.position.y - this.transform.position.y, 1);

        if (abs.y <= 2f && abs.y >= -2)
        {
            base.Move();
        }
        else if (abs.y > 2f || abs.y <= -2)
        {
            PatrolMove();
        }
    }
}
