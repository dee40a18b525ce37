/*
 * Spawns one tank here when a checkin-tagged collider enters, pauses the camera, and disables this
 * trigger so it fires only once.
 */
using UnityEngine;

public class SpwanTank : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "checkin")
        {
            IGameController.Instance.TankSt5.Spawn(this.transform.position);
            IGameController.Instance.CameraPause = true;
            this.gameObject.SetActive(false);
        }
    }
}
