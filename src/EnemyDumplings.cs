/*
 * Ground enemy that chases and attacks through EnemyFather.Move while the player is within 2 units
 * vertically, and patrols otherwise. abs is refreshed here first because the base Move only reads
 * it.
 */
using UnityEngine;

public class EnemyDumplings : EnemyFather
{
    private void Start()
    {
        StartEnemy();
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
