/*
 * Boss projectile that recycles itself once it leaves the main camera's visible rectangle and can
 * be shot down by hits with the listed tags.
 */
using DG.Tweening;
using UnityEngine;

public class BuletBossSt5 : IEnemyBasic
{
    public override void Update()
    {
        // The bounds are the orthographic half-height and the half-width (orthographicSize times
        // aspect). With size 5 and aspect 1.6, the shot survives within ±5 vertically and ±8
        // horizontally of the camera.
        if (transform.position.y > Camera.main.transform.position.y + Camera.main.orthographicSize)
        {
            this.gameObject.Recycle();
        }
        else if (transform.position.x > Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect)
        {
            this.gameObject.Recycle();
        }
        else if (transform.position.x < Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect)
        {
            this.gameObject.Recycle();
        }
        else if (transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize)
        {
            this.gameObject.Recycle();
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        if (other.tag == "danThuong" || other.tag == "danM" || other.tag == "danS" || other.tag == "danL" || other.tag == "danF")
        {
            if (HpEnemy <= 0)
            {
                // The explosion effect sits half a unit below the shot.
                IGameController.Instance.EffectNoCau.Spawn(transform.position + new Vector3(0, -0.5f, 0));
                this.gameObject.Recycle();
            }
        }
    }

}
