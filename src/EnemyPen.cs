/*
 * Chasing enemy with a quick first strike and slow repeats: its attack timer starts at 0.5 seconds
 * and resets to 3.5 seconds. Attack pushes it with 300 units of force along its facing.
 */
using UnityEngine;

public class EnemyPen : EnemyFather
{
    private void Start()
    {
        StartEnemy();
        a = 0.5f;
        attackCD = 3.5f;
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

    public void Attack()
    {
        rb.AddForce(new Vector2(300f * transform.localScale.x, 0));
    }
}
