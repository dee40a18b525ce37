/*
 * Tank that drives to one unit left of the camera center, then fires until destroyed. Its death
 * clears the CameraPause flag that its spawner set.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TankSt5 : IEnemyBasic
{
    public override void OnEnable()
    {
        base.OnEnable();
        EnemyAni.Play("tankState5");
        StopCoroutine("BanDan");
        // The target x is read once at enable, so the tank stops where the camera was then; the
        // move takes 7 seconds regardless of distance.
        transform.DOMoveX(Camera.main.transform.position.x-1f, 7f).SetEase(Ease.Linear).OnComplete(delegate()
        {
            EnemyAni.Play("Attack");
            StartCoroutine(BanDan());
        });
    }
    IEnumerator BanDan()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.8f);
            var bullet = IGameController.Instance.BuletDo.Spawn().GetComponent<BulletMove>();
            bullet.InitBullet(transform.position + new Vector3(-1.2f, 0.6f, 0), -150);
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        // Because base is called last, this check reads HpEnemy before the base handler runs for
        // this contact.
        if (other.tag == "danThuong" || other.tag == "danM" || other.tag == "danS" || other.tag == "danL" || other.tag == "danF")
        {
            if (HpEnemy <= 0)
            {
                IGameController.Instance.EffectNoCau.Spawn(transform.position + Vector3.up / 2);
                SoundManagerController.Instance.PlaySound(SoundManagerController.Instance.EnemyDie, 1);
                IGameController.Instance.CameraPause = false;
                StopCoroutine("BanDan");
                this.gameObject.Recycle();
            }
        }
        base.OnTriggerEnter2D(other);
    }
}
