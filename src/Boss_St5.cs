/*
 * Runs a stage boss that fires a five-shot volley each time it appears. After nine visible seconds
 * it hides for three, then reappears 2.5 units to one side and fires again. OnEnable starts
 * AttackBoss for the first volley and Boss for the hide-and-shift loop, which restarts AttackBoss
 * on each reappearance. Once HpEnemy reaches zero, a hit with one of the five listed tags removes
 * the boss and the CuaState5 object together.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss_St5 : IEnemyBasic
{
    /// <summary>
    /// Starts false, so the first shift is +2.5 in x. OnEnable does not reset it, so a reused
    /// object continues from its last value.
    /// </summary>
    private bool shiftedRight;
    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(AttackBoss());
        StartCoroutine(Boss());
    }

    IEnumerator Boss()
    {
		while (true)
		{
			// Nine seconds visible plus three hidden gives a 12-second cycle; shiftedRight alternates the
			// shift direction so the boss returns to its start.
			yield return new WaitForSeconds(9f);
			if (shiftedRight==false)
			{
				// Zero scale hides the boss without disabling it, so this coroutine keeps running
				// through the wait.
				transform.localScale = Vector3.zero;
				yield return new WaitForSeconds(3f);
				EnemyAni.Play("Open");
				transform.localScale = Vector3.one;
				transform.position = new Vector3(transform.position.x + 2.5f, transform.position.y, transform.position.z);
				StartCoroutine(AttackBoss());
				shiftedRight = true;
			}
			else
			{
				transform.localScale = Vector3.zero;
				yield return new WaitForSeconds(3f);
				EnemyAni.Play("Open");
				transform.localScale = Vector3.one;
				transform.position = new Vector3(transform.position.x - 2.5f, transform.position.y, transform.position.z);
				StartCoroutine(AttackBoss());
				shiftedRight = false;
			}
		}
    }

    /// <summary>
    /// Fires five shots 0.5 seconds apart, 2.5 seconds in all, on alternating mirrored paths. Even
    /// shots go 4 left, 3.5 down, then 15 right; odd shots go 4 right, 3.5 down, then 15 left. Each
    /// path is 22.5 units long and DOPath covers it in 10 seconds, about 2.25 units per second.
    /// </summary>
    IEnumerator AttackBoss()
    {
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.5f);
            GameObject shot = IGameController.Instance.Bulet_BossSt5.Spawn();
            if (i%2==0)
            {
                Vector3[] path1 = new Vector3[4];
                // The path starts from the boss's position at the moment of firing, so after each
                // shift the shots leave from the new spot.
                path1[0] = transform.position;
                path1[1] = new Vector3(path1[0].x - 4f, path1[0].y, path1[0].z);
                path1[2] = new Vector3(path1[1].x, path1[1].y - 3.5f, path1[1].z);
                path1[3] = new Vector3(path1[2].x + 15, path1[2].y, path1[2].z);

                shot.transform.position = path1[0];
                shot.transform.DOPath(path1, 10, PathType.Linear, PathMode.Full3D);
            }
            else
            {
                Vector3[] path1 = new Vector3[4];
                path1[0] = transform.position;
                path1[1] = new Vector3(path1[0].x + 4f, path1[0].y, path1[0].z);
                path1[2] = new Vector3(path1[1].x, path1[1].y - 3.5f, path1[1].z);
                path1[3] = new Vector3(path1[2].x - 15, path1[2].y, path1[2].z);

                shot.transform.position = path1[0];
                shot.transform.DOPath(path1, 10, PathType.Linear, PathMode.Full3D);
            }
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        if (other.tag == "danThuong" || other.tag == "danM" || other.tag == "danS" || other.tag == "danL" || other.tag == "danF")
        {
            // Reached only after the base handler has processed this hit.
            if (HpEnemy <= 0)
            {
                SoundManagerController.Instance.PlaySound(SoundManagerController.Instance.BossNo,1);
                IGameController.Instance.EffectNoCau.Spawn(IGameController.Instance.CuaState5.transform.position);
                IGameController.Instance.EffectNoCau.Spawn(transform.position+new Vector3(0.2f,0.5f,0));
                IGameController.Instance.EffectNoCau.Spawn(transform.position + new Vector3(0.2f, -0.5f, 0));
                IGameController.Instance.EffectNoCau.Spawn(transform.position + new Vector3(-0.2f, 0.5f, 0));
                IGameController.Instance.EffectNoCau.Spawn(transform.position + new Vector3(-0.2f, -0.5f, 0));
                IGameController.Instance.CuaState5.SetActive(false);
                this.gameObject.Recycle();
            }
        }
    }
}
