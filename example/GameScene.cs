using System;
using UnityEngine;

/// <summary>
/// What a scene of the game and its prefabs would hold: the main camera, the player, the ground, the game
/// controller with its prefabs (switched off), the sound manager, and the enemies as a level places them.
/// Missing art stays blank.
/// </summary>
public class GameScene
{
    public readonly IGameController Game;
    public readonly IPlayerController Player;
    public readonly AudioSource Audio;

    public GameScene(int seed)
    {
        Engine.Clear();
        UnityEngine.Random.InitState(seed);
        Make<Camera>("Main Camera", new Vector3(0, 0, -10), true, c => { c.gameObject.tag = "MainCamera"; c.orthographicSize = 4.5f; });
        Make<Collider2D>("Ground", new Vector3(0, -4), true, c => { c.gameObject.layer = 8; c.size = new Vector2(20, 1); });
        Player = Make<IPlayerController>("Player", new Vector3(-7, 1), true, p => p.GroundMap2 = 1 << 8);
        Game = Make<IGameController>("GameController", Vector3.zero, true, g =>
        {
            g.Bulet_BossSt5 = Prefab<BuletBossSt5>("Bulet_BossSt5", b => { b.HpEnemy = 1; Box(b, 0.4f, true); });
            g.EffectNoCau = Prefab<SpriteRenderer>("EffectNoCau", null);
            g.EnemyDieEffect = Prefab<SpriteRenderer>("EnemyDieEffect", null);
            g.CuaState5 = Make<SpriteRenderer>("CuaState5", new Vector3(1, 3.5f), true, null).gameObject;
            g.BoomSt5 = Prefab<Rigidbody2D>("BoomSt5", null);
            g.TankSt5 = Prefab<TankSt5>("TankSt5", t => { t.HpEnemy = 3; t.gameObject.AddComponent<Animator>(); Box(t, 1.5f, true); });
            g.BuletDo = Prefab<BulletMove>("BuletDo", b => b.Speed = 4);
            g.Bullet = Prefab<BulletMove>("Bullet", b => b.SpeedMap2 = 3);
            g.ItemDanR = Prefab<Rigidbody2D>("ItemDanR", null);
            g.ItemDanM = Prefab<Rigidbody2D>("ItemDanM", null);
            g.ItemDanF = Prefab<Rigidbody2D>("ItemDanF", null);
        });
        Audio = Make<AudioSource>("SoundManager", Vector3.zero, true, a =>
        {
            var sound = a.gameObject.AddComponent<SoundManagerController>();
            sound.BossNo = new AudioClip { name = "BossNo" };
            sound.EnemyDie = new AudioClip { name = "EnemyDie" };
        });
    }

    /// <summary>Builds an object switched off, adds T and sets its fields, then switches it on unless it is a prefab.</summary>
    public static T Make<T>(string name, Vector3 position, bool active, Action<T> set) where T : Component, new()
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        obj.transform.position = position;
        T part = obj.AddComponent<T>();
        set?.Invoke(part);
        obj.SetActive(active);
        return part;
    }

    private static GameObject Prefab<T>(string name, Action<T> set) where T : Component, new() => Make(name, Vector3.zero, false, set).gameObject;

    public static void Box(Component owner, float size, bool isTrigger)
    {
        Collider2D box = owner.gameObject.AddComponent<Collider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = isTrigger;
    }

    private static void Animated(Component owner)
    {
        owner.gameObject.AddComponent<Animator>();
        owner.gameObject.AddComponent<SpriteRenderer>();
    }

    public Boss_St5 Boss(Vector3 at) => Make<Boss_St5>("Boss_St5", at, true, b => { b.HpEnemy = 5; Animated(b); Box(b, 1.5f, true); });

    public SpawnBoomSt5 BombLauncher(Vector3 at, float every) => Make<SpawnBoomSt5>("SpawnBoomSt5", at, true, s => s.TimeSpawn = every);

    public SpwanTank TankSpawner(Vector3 at) => Make<SpwanTank>("SpwanTank", at, true, s => Box(s, 1, true));

    public enemyPhaoSt5 Cannon(Vector3 at) => Make<enemyPhaoSt5>("enemyPhaoSt5", at, true, c => { c.HpEnemy = 2; Animated(c); Box(c, 1, true); });

    /// <summary>A map-2 hopper: a solid box with Boxdung, the point its ground ray starts from, at its feet.</summary>
    public enemyM2xanh Hopper(string name, Vector3 at, int id) => Make<enemyM2xanh>(name, at, true, h =>
    {
        h.ID = id;
        Animated(h);
        h.gameObject.AddComponent<Rigidbody2D>();
        Box(h, 0.5f, false);
        h.Boxdung = new GameObject("Boxdung").transform;
        h.Boxdung.parent = h.transform;
        h.Boxdung.localPosition = new Vector3(0, -0.25f);
    });

    public enemyState4 Soldier(Vector3 at, float delay) => Make<enemyState4>("enemyState4", at, true, s => { s.Run = "Run"; s.Attack = "Attack"; s.Time = delay; Animated(s); });

    /// <summary>A player shot with that tag, flying from one point through another at 12 units a second until it hits an enemy.</summary>
    public static void Shoot(Vector3 from, Vector3 through, string tag)
    {
        Vector3 way = through - from;
        Make<PlayerShot>(tag, from, true, s =>
        {
            s.gameObject.tag = tag;
            Rigidbody2D body = s.gameObject.AddComponent<Rigidbody2D>();
            body.gravityScale = 0;
            body.velocity = way * (12 / Vector3.Distance(way, Vector3.zero));
            Box(s, 0.3f, true);
        });
    }

    public class PlayerShot : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.GetComponent<IEnemyBasic>() != null) gameObject.SetActive(false);
        }
    }
}
