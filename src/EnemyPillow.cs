/*
 * Enemy that chases the player on the same level, patrols when the player is more than 2 units
 * below, and tries to jump up to a player more than 2 units above.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPillow : EnemyFather
{
    int jumpForce = 100;
    public int canJump = 1;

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
        else if (abs.y < -2)
        {
            PatrolMove();
        }
        else if (abs.y > 2f)
        {
            base.Move();
            if (abs.x <= 1.5f && abs.x >= 0)
            {
                EnemyJump(abs.y, 1, 1);
            }
            else if (abs.x >= -1.5f && abs.x < 0)
            {
                EnemyJump(abs.y, -1, -1);
            }
        }
    }
    void EnemyJump(float beilv, int fangxiang, int yidong)//beilv=绝对y轴坐标
    {
        // After one jump, canJump stays 0 until JumpTimer re-arms it.
        if (canJump == 1)
        {
            rb.velocity = new Vector2(moveSpeed * yidong, rb.velocity.y);
            rb.AddForce(new Vector3(moveSpeed * yidong, jumpForce * beilv));
            transform.localScale = new Vector3(fangxiang, 1, 1);
            canJump--;
            StartCoroutine(JumpTimer());
        }
    }

    public IEnumerator JumpTimer()
    {
        // Integer Range gives a wait of 5 to 9 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10));
        canJump = 1;
    }
}
