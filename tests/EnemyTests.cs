using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene is static: one test at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests
{
    /// <summary>
    /// xUnit builds a new EnemyTests for each test, so each test starts on its own GameScene.
    /// </summary>
    private readonly GameScene scene = new GameScene(1);

    /// <summary>
    /// Shoots from the target's own position, then runs one engine step so the hit is resolved
    /// before the caller asserts.
    /// </summary>
    private static void Hit(Component target, string tag = "danThuong")
    {
        GameScene.Shoot(target.transform.position, target.transform.position + Vector3.up, tag);
        Engine.Run(Engine.step);
    }

    /// <summary>
    /// Recycled objects stay in Engine.objects, only inactive, so live ones are filtered on
    /// activeSelf.
    /// </summary>
    private static GameObject[] Live(string name) => Engine.objects.Where(o => o.name == name && o.activeSelf).ToArray();

    /// <summary>
    /// Degrees counterclockwise from +x, from the point to the object: an object level to the left
    /// gives 180.
    /// </summary>
    private static float Angle(Vector3 from, GameObject to) => Mathf.Atan2(to.transform.position.y - from.y, to.transform.position.x - from.x) * Mathf.Rad2Deg;

    [Fact]
    public void BossFiresVolleysHidesComesBackShiftedAndDies()
    {
        var boss = scene.Boss(new Vector3(0, 2.5f));
        Engine.Run(2.6f);
        GameObject[] volley = Live("Bulet_BossSt5(Clone)");
        Assert.Equal(5, volley.Length);
        Assert.True(volley[0].transform.position.x < 0 && volley[1].transform.position.x > 0);
        Engine.Run(6.5f);
        Assert.Equal(Vector3.zero, boss.transform.localScale);
        Engine.Run(3);
        Assert.Empty(Live("Bulet_BossSt5(Clone)"));
        Assert.Equal((Vector3.one, 2.5f, "Open"), (boss.transform.localScale, boss.transform.position.x, boss.EnemyAni.state));
        Engine.Run(12);
        Assert.Equal(0, boss.transform.position.x);
        // The boss holds 5 HP and a plain shot takes 1, so the fifth hit kills it.
        for (int i = 0; i < 5; i++) Hit(boss);
        Assert.Equal("BossNo", scene.Audio.played.Single().name);
        Assert.Equal(5, Live("EffectNoCau(Clone)").Length);
        Assert.False(scene.Game.CuaState5.activeSelf || boss.gameObject.activeSelf);
    }

    [Fact]
    public void BossShotLeavesPastAnyEdgeOfTheViewOrIsShotDown()
    {
        // Four shots start just past the view's edges and one at the origin; after one step only
        // the origin shot is still active.
        GameObject[] shots = new[] { (0f, 4.6f), (8.1f, 0f), (-8.1f, 0f), (0f, -4.6f), (0f, 0f) }.Select(p => scene.Game.Bulet_BossSt5.Spawn(new Vector3(p.Item1, p.Item2))).ToArray();
        Engine.Run(Engine.step);
        Assert.Equal(new[] { false, false, false, false, true }, shots.Select(s => s.activeSelf));
        Hit(shots[4].transform);
        Assert.False(shots[4].activeSelf);
        // The shot-down effect appears half a unit below the shot.
        Assert.Equal(new Vector3(0, -0.5f), Live("EffectNoCau(Clone)").Single().transform.position);
    }

    [Fact]
    public void BombLauncherFiresWhilePlayerIsNearAndHoldsItsTimerOtherwise()
    {
        scene.BombLauncher(new Vector3(-4, -3), 1);
        Engine.Run(0.6f);
        scene.Player.transform.position = new Vector3(10, 1);
        // The player at x 10 is 14 units away, so no bomb comes in 5 s. Back at x -7, 3 units
        // away, a bomb follows within 0.45 s, so the earlier 0.6 s counted.
        Engine.Run(5);
        Assert.Empty(Live("BoomSt5(Clone)"));
        scene.Player.transform.position = new Vector3(-7, 1);
        Engine.Run(0.45f);
        var bomb = Live("BoomSt5(Clone)").Single().GetComponent<Rigidbody2D>();
        Assert.Equal(1, bomb.velocity.x);
        Assert.InRange(bomb.velocity.y, 3.5f, 4);
    }

    [Fact]
    public void TankSpawnerSpawnsOneTankOnCheckin()
    {
        var spawner = scene.TankSpawner(new Vector3(6, -3));
        GameScene.Make<Collider2D>("checkin", new Vector3(6, -3), true, c => { c.gameObject.tag = "checkin"; c.isTrigger = true; });
        Engine.Run(Engine.step);
        // The last argument is decimal places of precision.
        Assert.Equal(6, Live("TankSt5(Clone)").Single().transform.position.x, 1);
        Assert.True(scene.Game.CameraPause);
        Assert.False(spawner.gameObject.activeSelf);
    }

    [Fact]
    public void TankDrivesToTheCameraFiresAndDies()
    {
        scene.Game.CameraPause = true;
        var tank = scene.Game.TankSt5.Spawn(new Vector3(6, -3)).GetComponent<TankSt5>();
        Assert.Equal("tankState5", tank.EnemyAni.state);
        Engine.Run(7.05f);
        Assert.Equal((-1f, "Attack"), (tank.transform.position.x, tank.EnemyAni.state));
        Engine.Run(0.8f);
        Assert.Equal(-150, Angle(new Vector3(-2.2f, -2.4f), Live("BuletDo(Clone)").Single()), 1);
        for (int i = 0; i < 3; i++) Hit(tank);
        Assert.True(tank.gameObject.activeSelf);
        Hit(tank);
        Assert.False(tank.gameObject.activeSelf || scene.Game.CameraPause);
        Assert.Equal("EnemyDie", scene.Audio.played.Single().name);
        Assert.Single(Live("EffectNoCau(Clone)"));
    }

    [Fact]
    public void CannonFiresLeftWhilePlayerIsNearAndDiesAndItsShotLeavesTheView()
    {
        var cannon = scene.Cannon(new Vector3(-2, 0));
        Engine.Run(2.05f);
        Assert.Equal("Ban", cannon.EnemyAni.state);
        Assert.Empty(Live("BuletDo(Clone)"));
        Engine.Run(0.15f);
        Assert.Equal(180, Angle(new Vector3(-2.5f, 0.9f), Live("BuletDo(Clone)").Single()), 1);
        scene.Player.transform.position = new Vector3(6, 1);
        Engine.Run(4);
        Assert.Empty(Live("BuletDo(Clone)"));
        // The shot that left the view is kept in Engine.objects, inactive, for reuse.
        Assert.Single(Engine.objects, o => o.name == "BuletDo(Clone)");
        for (int i = 0; i < 3; i++) Hit(cannon);
        Assert.False(cannon.gameObject.activeSelf);
        Assert.Equal("EnemyDie", scene.Audio.played.Single().name);
    }

    [Theory]
    [InlineData(1, "ItemDanR")]
    [InlineData(2, "ItemDanM")]
    [InlineData(4, "ItemDanM")]
    [InlineData(5, "ItemDanF")]
    [InlineData(3, null)]
    public void HopperJumpsInwardFiresWhenGroundedAndDropsByStatus(int status, string item)
    {
        // status_map2 picks the drop: 1 gives ItemDanR, 2 and 4 ItemDanM, 5 ItemDanF, 3 nothing.
        scene.Game.status_map2 = status;
        var hopper = scene.Hopper("hopper", new Vector3(-0.5f, -3), 1);
        Engine.Run(0.5f);
        Assert.Equal("nhay", hopper.EnemyAni.state);
        Assert.True(hopper.sprite.flipX && hopper.transform.position.x > -0.5f);
        Engine.Run(0.45f);
        Assert.Equal("ngoi", hopper.EnemyAni.state);
        Engine.Run(2);
        Assert.Contains(Engine.objects, o => o.name == "Bullet(Clone)");
        Hit(hopper);
        Assert.False(hopper.gameObject.activeSelf);
        Assert.Single(Live("EnemyDieEffect(Clone)"));
        Assert.Equal("EnemyDie", scene.Audio.played.Single().name);
        GameObject drop = Engine.objects.SingleOrDefault(o => o.name.StartsWith("ItemDan") && o.activeSelf);
        Assert.Equal(item, drop?.name.Replace("(Clone)", ""));
        if (drop == null) return;
        Assert.Equal((hopper.transform.position.x, 4f), (drop.GetComponent<Rigidbody2D>().velocity.x, drop.GetComponent<Rigidbody2D>().velocity.y));
        Engine.Run(1);
        Assert.Equal(Vector3.one, drop.transform.localScale);
    }

    [Fact]
    public void HopperLeavingTheBandIsRecycledWithoutDying()
    {
        var hopper = scene.Hopper("hopper", new Vector3(0.1f, -3), 1);
        Engine.Run(5);
        Assert.False(hopper.gameObject.activeSelf);
        Assert.Empty(scene.Audio.played);
    }

    [Fact]
    public void SoldierAppearsWalksInFiresTwiceAndWalksOff()
    {
        var soldier = scene.Soldier(new Vector3(-5, -2), 1);
        Engine.Run(0.5f);
        Assert.Equal(Vector3.zero, soldier.transform.localScale);
        Engine.Run(0.55f);
        Assert.Equal((Vector3.one, "Run", true), (soldier.transform.localScale, soldier.EnemyAni.state, soldier.sprite.flipX));
        Engine.Run(1);
        Assert.Equal((-4f, "Attack"), (soldier.transform.position.x, soldier.EnemyAni.state));
        Engine.Run(2);
        Assert.Equal(145, Angle(new Vector3(-4, -2), Live("Bullet(Clone)").Single()), 1);
        Engine.Run(2);
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Bullet(Clone)"));
        Assert.Equal("Run", soldier.EnemyAni.state);
        Engine.Run(6);
        Assert.False(soldier.gameObject.activeSelf);
        Assert.Equal(new Vector3(-5, -2), soldier.transform.position);
    }

    [Fact]
    public void OnlyPlayerShotsTakeHp()
    {
        var boss = scene.Boss(new Vector3(0, 2.5f));
        // Shots with these non-player tags leave HP at 5.
        foreach (string tag in new[] { "Untagged", "checkin", "Player" }) Hit(boss, tag);
        Assert.Equal(5, boss.HpEnemy);
        // Each of these takes 1 HP, 5 down to 1; one danF hit then kills.
        foreach (string tag in new[] { "danThuong", "danM", "danS", "danL" }) Hit(boss, tag);
        Assert.Equal(1, boss.HpEnemy);
        Hit(boss, "danF");
        Assert.False(boss.gameObject.activeSelf);
    }

    [Fact]
    public void RecycledEnemySpawnsAgainAsTheSameObjectAndWhole()
    {
        GameObject tank = scene.Game.TankSt5.Spawn(new Vector3(6, -3));
        Engine.Run(7.1f);
        Hit(tank.GetComponent<TankSt5>());
        tank.Recycle();
        // The pool returns the same object, reset to 3 HP and the animator's first state.
        Assert.Same(tank, scene.Game.TankSt5.Spawn(new Vector3(6, -3)));
        Assert.Equal((3, "tankState5"), (tank.GetComponent<TankSt5>().HpEnemy, tank.GetComponent<Animator>().state));
        Engine.Run(2);
        Assert.DoesNotContain(Engine.objects, o => o.name == "BuletDo(Clone)");
    }

    [Fact]
    public void LevelThreeMeasuresThePlayerOnY()
    {
        scene.Game.level = 3;
        // At level 3 both enemies at x 6 fire within 2.05 s, as the distance to the player is
        // taken on y.
        scene.BombLauncher(new Vector3(6, 0), 1);
        var cannon = scene.Cannon(new Vector3(6, -3));
        Engine.Run(2.05f);
        Assert.NotEmpty(Live("BoomSt5(Clone)"));
        Assert.Equal("Ban", cannon.EnemyAni.state);
    }
}
