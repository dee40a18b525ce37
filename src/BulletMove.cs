using UnityEngine;

/// <summary>
/// Enemy shot: flies at the angle it is given (degrees, 0 is right, counter-clockwise) and is recycled
/// once past any edge of the main camera's view.
/// </summary>
public class BulletMove : MonoBehaviour
{
    public float Speed;
    public float SpeedMap2;
    private Vector3 _velocity;

    public void InitBullet(Vector3 position, float angle)
    {
        Init(position, angle, Speed);
    }

    public void InitBulletMap2(Vector3 position, float angle)
    {
        Init(position, angle, SpeedMap2);
    }

    private void Init(Vector3 position, float angle, float speed)
    {
        transform.position = position;
        _velocity = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0) * speed;
    }

    void Update()
    {
        transform.position += _velocity * Time.deltaTime;
        Camera cam = Camera.main;
        if (Mathf.Abs(transform.position.x - cam.transform.position.x) > cam.orthographicSize * cam.aspect
            || Mathf.Abs(transform.position.y - cam.transform.position.y) > cam.orthographicSize)
        {
            this.gameObject.Recycle();
        }
    }
}
