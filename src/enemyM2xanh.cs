/*
 * Hopping enemy that jumps every second and, while standing on ground, has an 80 percent chance
 * each second to shoot at the player. It lives only inside the x band from -1.15 to 1.15, and
 * leaving that band recycles it. Update keeps checkdown current from a short downward raycast, and
 * Attack reads it, so shots happen only while grounded. An ID of 1 makes it drop a weapon item on
 * death, chosen by status_map2.
 */
using DG.Tweening;
using UnityEngine;

public class enemyM2xanh : IEnemyBasic
{
    public Transform Boxdung;
    private Rigidbody2D _rigid;
    private RaycastHit2D _hit;
    private bool checkdown;
    public int ID;
    private Vector2 JumpE = new Vector2(0.5f, 4);
    public override void OnEnable()
    {
        base.OnEnable();
        if (_rigid == null) {
            _rigid = this.GetComponent<Rigidbody2D>();
        }
        // Spawning at x > 0 gives a leftward hop of (-0.5, 4). At x <= 0 it hops right with (0.5,
        // 4).
        if (transform.position.x > 0)
        {
            sprite.flipX = false;
			JumpE = new Vector2(-0.5f, 4);
        }
        else
        {
            sprite.flipX = true;
			JumpE = new Vector2(0.5f, 4);
        }
		checkdown = false;
        // Clears repeating calls left over from a previous use of this pooled object, so Jump and
        // Attack are not scheduled twice. Both then run at once and every second after.
        CancelInvoke();
        InvokeRepeating("Jump", 0, 1);
        InvokeRepeating("Attack", 0, 1);
    }

    public override void Update()
    {
        if (transform.position.x < -1.15f || transform.position.x > 1.15f)
        {
            CancelInvoke();
			this.gameObject.Recycle();
        }
        // Casts a ray of length 0.01 straight down from Boxdung against GroundMap2, so only ground
        // directly under that point counts as standing.
        _hit = Physics2D.Raycast(Boxdung.position, new Vector2(0, -0.01f), 0.01f, IPlayerController.Instance.GroundMap2);
        if (_hit.collider != null)
        {
            EnemyAni.Play("ngoi");
            checkdown = true;
        }
        else
        {
            EnemyAni.Play("nhay");
            checkdown = false;
        }
        base.Update();
    }

    private void Attack()
    {
        int roll = Random.Range(0, 100);
        // Range(0, 100) yields 0..99, so "< 80" passes 80 of 100 rolls.
        if (roll < 80 && checkdown)
        {
            if (transform.position.x > -1.15f)
            {
                if (transform.position.x < 1.15f)
                {
                    // Atan2 gives the angle to the player in degrees; a player one unit right and
                    // one unit up gives 45.
                    float Angle = Mathf.Atan2(IPlayerController.Instance.transform.position.y - transform.position.y, IPlayerController.Instance.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
                    var bullet = IGameController.Instance.Bullet.Spawn().GetComponent<BulletMove>();
                    bullet.InitBulletMap2(transform.position + Vector3.up / 2, Angle);
                }
            }
        }
    }

    private void Jump()
    {
        // Velocity is overwritten rather than added to, so each hop starts the same whatever the
        // previous motion.
        _rigid.velocity = JumpE;
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        if (ID == 1)
        {
            if (other.tag == "danThuong" || other.tag == "danM" || other.tag == "danS" || other.tag == "danL" || other.tag == "danF")
            {
                if (HpEnemy <= 0)
                {
                    if (transform.position.x > -1.15f)
                    {
                        if (transform.position.x < 1.15f)
                        {
                            // A status_map2 of 1 drops ItemDanR, 2 or 4 drops ItemDanM, and 5
                            // drops ItemDanF; any other value drops nothing.
                            if (IGameController.Instance.status_map2 == 1)
                            {
                                var item = IGameController.Instance.ItemDanR.Spawn(transform.position);
								item.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
								item.transform.DOScale(Vector3.one, 1f);
								// The item's x velocity equals the enemy's x position. An enemy at
								// 0.8 throws it right at 0.8 units per second, and one at -0.5
								// throws it left.
								item.GetComponent<Rigidbody2D>().velocity = new Vector2(transform.position.x, 4);
                            }
                            else if (IGameController.Instance.status_map2 == 2)
                            {
                                var item = IGameController.Instance.ItemDanM.Spawn(transform.position);
								item.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
								item.transform.DOScale(Vector3.one, 1f);
								item.GetComponent<Rigidbody2D>().velocity = new Vector2(transform.position.x, 4);
                            }
                            else if (IGameController.Instance.status_map2 == 4)
                            {
                                var item = IGameController.Instance.ItemDanM.Spawn(transform.position);
								item.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
								item.transform.DOScale(Vector3.one, 1f);
								item.GetComponent<Rigidbody2D>().velocity = new Vector2(transform.position.x, 4);
                            }
                            else if (IGameController.Instance.status_map2 == 5)
                            {
                                var item = IGameController.Instance.ItemDanF.Spawn(transform.position);
								item.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
								item.transform.DOScale(Vector3.one, 1f);
								item.GetComponent<Rigidbody2D>().velocity = new Vector2(transform.position.x, 4);
                            }
                        }
                    }
                }
            }
        }
        if (other.tag == "danThuong" || other.tag == "danM" || other.tag == "danS" || other.tag == "danL" || other.tag == "danF")
        {
            if (HpEnemy <= 0)
            {
                IGameController.Instance.EnemyDieEffect.Spawn(transform.position, Quaternion.identity);
                SoundManagerController.Instance.PlaySound(SoundManagerController.Instance.EnemyDie, 1);
                this.gameObject.Recycle();
            }
            else
            {
                // The base handler runs only for the listed tags while HpEnemy is above zero;
                // other tags reach no handler here.
                base.OnTriggerEnter2D(other);
            }
        }
    }

    void OnDisable()
    {
        // Cancels the repeating Jump and Attack calls whenever the object is disabled or recycled.
        CancelInvoke();
    }
}
