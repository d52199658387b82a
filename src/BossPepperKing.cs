/*
 * Drives the pepper boss through a coroutine loop. Idle waits idleTime and picks one of three
 * actions at random, and each action ends by starting a fresh Idle, so the cycle continues until
 * isDie is set and the next coroutine exits at its first check. The two attacks spawn projectiles
 * from vars.BossBall, index 0 read as Pepper and index 1 as Redenvelopes, with power derived from
 * bosspower. While roomManager.Pause is set, both attacks skip straight back to Idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossPepperKing : BossFather
{

    [Range(1, 4)]
    public float idleTime = 2f;
    public int attack_index;

    public enum Enemy_Type
    {
        Idle, Move, Run, Attack, Die
    }

    private void Start()
    {
        StartEnemy();
        StartCoroutine(Idle());
    }

    private void Update()
    {

    }

    IEnumerator Idle()
    {
        if (isDie)
        {
            yield break;
        }
        anim.SetTrigger("idleing");
        isAttack = false;
        yield return new WaitForSeconds(idleTime);
        // Integer Range excludes 3, so 0, 1 and 2 are equally likely: a hop, a single pepper, or a
        // rain of red envelopes.
        attack_index = UnityEngine.Random.Range(0, 3);
        switch (attack_index)
        {
            case 0:
                yield return StartCoroutine(BossMove());
                break;
            case 1:
                yield return StartCoroutine(Attack_A());
                break;
            case 2:
                yield return StartCoroutine(Attack_B());
                break;
        }
    }

    IEnumerator BossMove()
    {
        if (isDie)
        {
            yield break;
        }

        abs = new Vector3(playerTra.position.x - this.transform.position.x, playerTra.position.y - this.transform.position.y, 1);

        // Hops only when the player is more than 0.5 units away horizontally; otherwise it just
        // waits the 1.5 seconds. With the player to the right it calls EnemyJump(1, -1, 1), which
        // moves right with scale x set to -1.
        if (abs.x > 0.5f)
        {
            EnemyJump(1, -1, 1);
        }
        else if (abs.x < -0.5f)
        {
            EnemyJump(1, 1, -1);
        }
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(Idle());
    }

    IEnumerator Attack_A()
    {
        if (isDie)
        {
            yield break;
        }
        if (roomManager.Pause)
        {
            StartCoroutine(Idle());
            yield break;
        }
        isAttack = true;
        Direction();
        anim.SetTrigger("attacking");
        Debug.Log("辣椒攻击");
        // Pepper unparents itself in Awake, so the shot starts at the boss position but does not
        // follow the boss.
        Instantiate(vars.BossBall[0], this.transform).GetComponent<Pepper>().Power = bosspower;
        yield return new WaitForSeconds(1.458f);
        StartCoroutine(Idle());
    }

    IEnumerator Attack_B()
    {
        if (isDie)
        {
            yield break;
        }
        if (roomManager.Pause)
        {
            StartCoroutine(Idle());
            yield break;
        }
        isAttack = true;
        Direction();
        anim.SetTrigger("attacking");
        // The three 0.486 second waits add up to 1.458 seconds, the same length as Attack_A.
        yield return new WaitForSeconds(0.486f);
        GenerateRed();//创造红包
        yield return new WaitForSeconds(0.486f);
        GenerateRed();
        yield return new WaitForSeconds(0.486f);
        StartCoroutine(Idle());

    }
    void GenerateRed()
    {
        // i runs from 0 to 10 inclusive, so each call spawns 11 envelopes and Attack_B spawns 22.
        // Each gets 80% of bosspower, truncated; for example, 25 gives 20.
        for (int i = 0; i <= 10; i++)
        {
            GameObject Ball = Instantiate(vars.BossBall[1], this.transform);
            Ball.GetComponent<Redenvelopes>().Power = (int)(bosspower * 0.8f);
            Ball.GetComponent<Redenvelopes>().High = 0;
            Ball.GetComponent<Redenvelopes>().Force = 100;
            Ball.GetComponent<Redenvelopes>().CanDestroy = true;
        }
    }
    /// <summary>
    /// Refreshes abs and faces the player, using the opposite scale sign to BossFather.Move: a
    /// player to the right sets localScale.x to -1. Within 0.5 units the current facing is kept.
    /// </summary>
    public void Direction()
    {
        abs = new Vector3(playerTra.position.x - this.transform.position.x, playerTra.position.y - this.transform.position.y, 1);

        if (abs.x > 0.5f)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (abs.x < -0.5f)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
    int jumpForce = 500;

    /// <summary>
    /// Sets horizontal velocity to moveSpeed * yidong, then adds a force of (moveSpeed * yidong,
    /// 500 * beilv). fangxiang only sets the facing.
    /// </summary>
    void EnemyJump(float beilv, int fangxiang, int yidong)
    {
        rb.velocity = new Vector2(moveSpeed * yidong, rb.velocity.y);
        rb.AddForce(new Vector3(moveSpeed * yidong, jumpForce * beilv));
        transform.localScale = new Vector3(fangxiang, 1, 1);
    }
}
