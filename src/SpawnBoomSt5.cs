/*
 * Drops a bomb at this spot each time the player has spent TimeSpawn seconds within 5 units,
 * measured along y on level 3 and along x otherwise.
 */
using UnityEngine;

public class SpawnBoomSt5 : MonoBehaviour {

    private float _time;
    public float TimeSpawn;

    private void Update()
    {
        float distance = 0;
        if (IGameController.Instance.level != 3) {
            distance = Mathf.Abs(transform.position.x - IPlayerController.Instance.transform.position.x);
        }
        else {
            distance = Mathf.Abs(transform.position.y - IPlayerController.Instance.transform.position.y);
        }
        if (distance <= 5f)
        {
            // Out-of-range time is not counted, but the running total is kept, so counting resumes
            // where it stopped.
            _time += Time.deltaTime;
        }
        if (_time>=TimeSpawn)
        {
            _time = 0;
            SinhBoom();
        }
    }

    private void SinhBoom()
    {
        GameObject bomb = IGameController.Instance.BoomSt5.Spawn(this.transform.position);
        bomb.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 4);
    }
}
