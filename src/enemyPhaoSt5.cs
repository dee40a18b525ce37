/*
 * Stationary gun that fires one shot for every two seconds the player spends within 7 units,
 * measured along y on level 3 and along x otherwise.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyPhaoSt5 : IEnemyBasic
{
    public float CountTimeAttack;
    public override void Update()
    {
        float distance = 0;
        if (IGameController.Instance.level != 3) {
            distance = Mathf.Abs(transform.position.x - IPlayerController.Instance.transform.position.x);
        }
        else {
            distance = Mathf.Abs(transform.position.y - IPlayerController.Instance.transform.position.y);
        }
        if (distance<=7f)
        {
            // The counter grows only while the player is in range and keeps its value when the
            // player leaves.
            CountTimeAttack += Time.deltaTime;
            if (CountTimeAttack>=2f)
            {
                CountTimeAttack = 0;
                StartCoroutine(BanDan());
            }
        }
          base.Update();
    }

    IEnumerator BanDan()
    {
        // Layer -1 and normalized time 0 restart the Ban clip from its first frame, even if it is
        // already playing.
        EnemyAni.Play("Ban", -1, 0);
        yield return new WaitForSeconds(0.15f);
        var bullet = IGameController.Instance.BuletDo.Spawn().GetComponent<BulletMove>();
        // The bullet leaves 0.15 seconds after the clip starts, from an offset of (-0.5, 0.9)
        // relative to the gun.
        bullet.InitBullet(transform.position + new Vector3(-0.5f, 0.9f, 0), 180f);

    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "danThuong" || other.tag == "danM" || other.tag == "danS" || other.tag == "danL" || other.tag == "danF")
        {
            if (HpEnemy <= 0)
            {
                IGameController.Instance.EffectNoCau.Spawn(transform.position + Vector3.up / 2);
                SoundManagerController.Instance.PlaySound(SoundManagerController.Instance.EnemyDie, 1);
                // Deactivates instead of recycling. HpEnemy is checked before the base handler
                // runs for this hit.
                this.gameObject.SetActive(false);
            }
        }
        base.OnTriggerEnter2D(other);
    }
}
