// Stand-in for the Unity engine (UnityEngine): the player loop that a host runs, 2D physics, and the components the scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>The scene's objects and the frame loop: physics, then Start and Update, due invokes, coroutines.</summary>
public static class Engine
{
    public const float step = 1 / 60f, gravity = -9.81f;
    public static readonly List<GameObject> objects = new List<GameObject>();
    private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    private static int frame;

    public static void Clear()
    {
        objects.Clear();
        touching.Clear();
        frame = 0;
        Time.time = 0;
    }

    /// <summary>Runs that span of game time in frames of 1/60 s.</summary>
    public static void Run(float seconds)
    {
        for (int n = (int)System.Math.Round(seconds / step); n > 0; n--)
        {
            Time.time = ++frame * step;
            Time.deltaTime = step;
            Physics();
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
            {
                if (m.gameObject.activeSelf && !m.started) { m.started = true; m.Send("Start"); }
                if (m.gameObject.activeSelf) m.Send("Update");
            }
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                foreach (var i in m.invokes.ToArray())
                    if (m.gameObject.activeSelf && m.invokes.Contains(i) && Time.time >= i.next - 1e-4f) { i.next += i.rate; m.Send(i.method); }
            foreach (MonoBehaviour m in Live<MonoBehaviour>())
                foreach (var r in m.routines.ToArray())
                    if (m.routines.Contains(r) && Time.time >= r.resume - 1e-4f) m.Step(r);
        }
    }

    internal static T[] Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();

    private static void Physics()
    {
        var colliders = Live<Collider2D>();
        foreach (Rigidbody2D body in Live<Rigidbody2D>())
        {
            body.velocity.y += gravity * body.gravityScale * step;
            body.transform.position += (Vector3)body.velocity * step;
            var box = body.GetComponent<Collider2D>();
            // A falling body stops on top of a solid collider that has no body of its own.
            foreach (Collider2D ground in colliders)
            {
                if (box != null && !box.isTrigger && body.velocity.y <= 0 && !ground.isTrigger && ground.GetComponent<Rigidbody2D>() == null && box.Overlaps(ground))
                {
                    body.velocity = new Vector2(0, 0);
                    body.transform.position += new Vector3(0, ground.max.y - box.min.y);
                }
            }
        }
        // A pair stops touching when it parts, or when either side is switched off.
        touching.RemoveWhere(p => !p.Item1.gameObject.activeSelf || !p.Item2.gameObject.activeSelf);
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                if (!(a.isTrigger || b.isTrigger)) continue;
                if (!a.Overlaps(b)) touching.Remove((a, b));
                else if (touching.Add((a, b)))
                {
                    a.gameObject.Send("OnTriggerEnter2D", b);
                    b.gameObject.Send("OnTriggerEnter2D", a);
                }
            }
        }
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
}

/// <summary>A box of that size around the object's position.</summary>
public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;
    internal Vector3 min => transform.position - (Vector3)size / 2;
    internal Vector3 max => transform.position + (Vector3)size / 2;
    internal bool Overlaps(Collider2D o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Physics2D
{
    /// <summary>A box on a masked layer that the ray touches; exact for the straight up, down or sideways rays that the scripts cast.</summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        Vector3 end = (Vector3)origin + (Vector3)direction * (distance / (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y));
        return new RaycastHit2D
        {
            collider = Engine.Live<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
                && System.Math.Min(origin.x, end.x) <= c.max.x && System.Math.Max(origin.x, end.x) >= c.min.x
                && System.Math.Min(origin.y, end.y) <= c.max.y && System.Math.Max(origin.y, end.y) >= c.min.y)
        };
    }
}

public class Camera : Component
{
    public float orthographicSize = 5, aspect = 16 / 9f;
    public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
}

/// <summary>Keeps the state played last, and when, so that it can be read; an inactive object's animator plays nothing.</summary>
public class Animator : Component
{
    public string state { get; private set; }
    public float playedAt { get; private set; }
    public void Play(string stateName) => Play(stateName, -1, 0);
    public void Play(string stateName, int layer, float normalizedTime) { if (gameObject.activeSelf) (state, playedAt) = (stateName, Time.time); }
}

public class SpriteRenderer : Component
{
    public bool flipX;
}

public class AudioClip : Object
{
}

/// <summary>Keeps the clips it has played.</summary>
public class AudioSource : Component
{
    public readonly List<AudioClip> played = new List<AudioClip>();
    public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
}
