// Stand-in for the Unity engine (UnityEngine): the vector, time and random types that the scripts call.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public static class Mathf
{
    public const float Rad2Deg = (float)(180 / Math.PI), Deg2Rad = (float)(Math.PI / 180);
    public static float Abs(float f) => Math.Abs(f);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Cos(float f) => (float)Math.Cos(f);
}

public static class Random
{
    /// <summary>
    /// Seeded with zero, so every run draws the same numbers, unlike Unity, which picks a fresh
    /// seed at startup.
    /// </summary>
    private static System.Random random = new System.Random(0);
    public static void InitState(int seed) => random = new System.Random(seed);
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public class WaitForSeconds
{
    public readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
