using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene, places stage 5's and map 2's enemies, and plays 22 seconds of game time
/// while the player fires at the enemies in turn, printing what happens.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var scene = new GameScene(7);
        scene.Game.status_map2 = 2;
        scene.Boss(new Vector3(0, 2.5f));
        scene.BombLauncher(new Vector3(-4, -3), 3);
        scene.TankSpawner(new Vector3(6, -3));
        scene.Cannon(new Vector3(-2, 0));
        scene.Hopper("enemyM2xanh ID 1", new Vector3(-1.1f, -3), 1);
        scene.Hopper("enemyM2xanh", new Vector3(-0.3f, -3), 0);
        scene.Soldier(new Vector3(-5, -2), 1);
        // The camera's check-in box, moving along as the screen scrolls.
        GameScene.Make<Rigidbody2D>("checkin", new Vector3(0, -3), true, r => { r.gameObject.tag = "checkin"; r.gravityScale = 0; r.velocity = new Vector2(2, 0); GameScene.Box(r, 1, true); });

        // From its time on, the player aims at the first of these still in play.
        var targets = new[] { (1f, "enemyM2xanh ID 1"), (5, "enemyPhaoSt5"), (12, "TankSt5(Clone)"), (13, "Bulet_BossSt5(Clone)"), (16, "Boss_St5") };
        var seen = new Dictionary<GameObject, (bool active, bool hidden, string state, float playedAt)>();
        int sounds = 0;
        bool pause = false;
        void Print(string what) => Console.WriteLine($"[{Time.time,6:0.00}s] {what}");
        for (int frame = 1; frame <= 22 * 60; frame++)
        {
            if (frame % 24 == 0)
            {
                GameObject target = targets.Where(t => t.Item1 <= Time.time).Select(t => Engine.objects.FirstOrDefault(o => o.name == t.Item2 && o.activeSelf)).FirstOrDefault(o => o != null);
                if (target != null) GameScene.Shoot(scene.Player.transform.position, target.transform.position, "danThuong");
            }
            Engine.Run(Engine.step);
            foreach (GameObject obj in Engine.objects.Where(o => !o.name.StartsWith("[") && o.tag != "danThuong").ToArray())
            {
                Animator ani = obj.GetComponent<Animator>();
                var now = (obj.activeSelf, obj.transform.localScale.x == 0, ani?.state, ani?.playedAt ?? 0);
                if (!seen.TryGetValue(obj, out var was)) was = (frame == 1 && obj.activeSelf, false, null, 0);
                if (now.activeSelf != was.active) Print($"{obj.name} {(now.activeSelf ? "spawned at " + obj.transform.position : "switched off")}");
                if (now.Item2 != was.hidden) Print($"{obj.name} {(now.Item2 ? "hidden" : "shown at " + obj.transform.position)}");
                if (now.state != null && (now.state != was.state || now.Item4 - was.playedAt > Engine.step * 1.5f)) Print($"{obj.name} plays {now.state}");
                seen[obj] = now;
            }
            foreach (AudioClip clip in scene.Audio.played.Skip(sounds)) Print($"sound {clip.name}");
            sounds = scene.Audio.played.Count;
            if (pause != scene.Game.CameraPause) Print($"CameraPause {pause = scene.Game.CameraPause}");
        }
    }
}
