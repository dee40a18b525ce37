/*
 * Enemy that appears after a delay, steps one unit toward x=0, fires two aimed shots, then walks
 * five units onward and deactivates. Start records the spawn point, and OnDisable restores it and
 * kills tweens, so a reused object repeats the same run from the same place.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyState4 : IEnemyBasic
{
    private Vector3 startPosition;
    public string Run;
    public string Attack;
    /// <summary>
    /// Delay in seconds before the enemy appears. Inside this class the name Time refers to this
    /// field.
    /// </summary>
    public float Time;

    public override void OnEnable()
    {
        // Zero scale keeps the enemy invisible during the delay.
        transform.localScale = Vector3.zero;
        base.OnEnable();
        StartCoroutine(Xuly());
    }

    public override void Start()
    {
        startPosition = transform.position;
    }

    IEnumerator Xuly()
    {
        yield return new WaitForSeconds(Time);
        EnemyAni.Play(Run);
        transform.localScale = Vector3.one;
        // At x exactly 0 neither branch runs, so the enemy neither moves nor flips but still
        // attacks.
        if (transform.position.x>0)
        {
            transform.DOLocalMoveX(transform.position.x - 1f, 1f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                EnemyAni.Play(Attack);
            });
            this.GetComponent<SpriteRenderer>().flipX = false;
        }
        else if (transform.position.x<0)
        {
            transform.DOLocalMoveX(transform.position.x + 1f, 1f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                EnemyAni.Play(Attack);
            });
            this.GetComponent<SpriteRenderer>().flipX = true;
        }
        // Called right after the step tween starts, not when it completes; the first shot comes 3
        // seconds later.
        EnemyDoAttack();
    }

    void EnemyDoAttack()
    {
        StartCoroutine(CreateBullet());
    }

    /// <summary>
    /// Timeline from reveal: first shot at 3 s, second at 4 s, leaving at 5 s, deactivated at 11 s.
    /// Each shot aims at the player's current position plus 10 degrees.
    /// </summary>
    IEnumerator CreateBullet()
    {
        yield return new WaitForSeconds(3f);
        Vector3 Direction = IPlayerController.Instance.transform.position - transform.position;
        float Angle = Mathf.Atan2(Direction.y, Direction.x) * Mathf.Rad2Deg;
        var bullet = IGameController.Instance.Bullet.Spawn().GetComponent<BulletMove>();
        Angle += 10;
        bullet.InitBulletMap2(transform.position, Angle);
        yield return new WaitForSeconds(1f);
        Vector3 Direction2 = IPlayerController.Instance.transform.position - transform.position;
        float Angle2 = Mathf.Atan2(Direction2.y, Direction2.x) * Mathf.Rad2Deg;
        var bullet2 = IGameController.Instance.Bullet.Spawn().GetComponent<BulletMove>();
        Angle2 += 10;
        bullet2.InitBulletMap2(transform.position, Angle2);
        yield return new WaitForSeconds(1f);
        EnemyAni.Play(Run);
        if (transform.position.x>0)
        {
            // Walks 5 units in the same direction as the first step. Deactivating on completion
            // triggers OnDisable's reset.
            transform.DOLocalMoveX(transform.position.x - 5f, 6f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                this.gameObject.SetActive(false);
            });
        }
        else if (transform.position.x<0)
        {
            transform.DOLocalMoveX(transform.position.x + 5f, 6f).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                this.gameObject.SetActive(false);
            });
        }
    }

    void OnDisable()
    {
        transform.position = startPosition;
        transform.DOKill();
    }
}
