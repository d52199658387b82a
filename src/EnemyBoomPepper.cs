/*
 * Enemy that closes in on the player in hops and blows up at close range. Update runs Move only
 * while the enemy is not hurt, dead, attacking or paused, and Move chooses the hop direction from
 * the player offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBoomPepper : EnemyFather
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

        // When the player is at most 2 units above, it hops toward them if they are more than 1.5
        // units away sideways. Inside 1.5 units sideways, and no more than 1.5 units below, it
        // starts the blast: it becomes invincible and destroys itself 1.792 seconds later.
        if (abs.y <= 2f)
        {
            if (abs.x > 1.5f)
            {
                isMove = true;
                EnemyJump(3f, 1, 1);
            }
            else if (abs.x < -1.5f)
            {
                isMove = true;
                EnemyJump(3f, -1, -1);
            }
            else if (abs.x <= 1.5f && abs.x >= -1.5f && abs.y >= -1.5f)
            {
                isInvincible = true;
                // isAttack stops Update from calling Move again, so the blast is not restarted.
                isAttack = true;
                isMove = false;
                anim.Play("BoomPapper_attack");
                Destroy(this.gameObject, 1.792f);
            }

        }
        else if (abs.y > 2f)
        {
            // When the player is more than 2 units above, jump strength scales with the height
            // gap; for example, abs.y 4 gives 100 * 4 = 400 upward force. Within 0.2 units
            // sideways nothing happens.
            if (abs.x >= 0.2f)
            {
                EnemyJump(abs.y, 1, 1);
            }
            else if (abs.x < -0.2f)
            {
                EnemyJump(abs.y, -1, -1);
            }

        }
    }
    void EnemyJump(float beilv, int fangxiang, int yidong)//beilv=绝对y轴坐标
    {
        // canJump gates jumps: it drops to 0 here and JumpTimer restores it after 3 seconds,
        // allowing at most one jump every 3 seconds.
        if (canJump == 1)
        {
            rb.velocity = new Vector2(moveSpeed * yidong, rb.velocity.y);
            rb.AddForce(new Vector3(moveSpeed * yidong, jumpForce * beilv));
            transform.localScale = new Vector3(fangxiang, 1, 1);
            canJump--;
            StartCoroutine(JumpTimer());
        }
    }

    public void Boom()
    {

    }    

    public IEnumerator JumpTimer()
    {
        yield return new WaitForSeconds(3);
        canJump = 1;
    }
}
