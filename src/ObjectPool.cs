using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns prefabs, reusing recycled instances before making new ones.
/// </summary>
public static class ObjectPool
{
    private static readonly Dictionary<GameObject, GameObject> _prefabOf = new Dictionary<GameObject, GameObject>();
    private static readonly List<GameObject> _recycled = new List<GameObject>();

    public static GameObject Spawn(this GameObject prefab)
    {
        return prefab.Spawn(prefab.transform.position, prefab.transform.rotation);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        return prefab.Spawn(position, prefab.transform.rotation);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject obj = _recycled.Find(o => _prefabOf[o] == prefab);
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, position, rotation);
            _prefabOf[obj] = prefab;
            return obj;
        }
        _recycled.Remove(obj);
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Switches the object off and keeps it for its prefab's next Spawn; an object placed in the scene
    /// is only switched off.
    /// </summary>
    public static void Recycle(this GameObject obj)
    {
        if (obj.activeSelf && _prefabOf.ContainsKey(obj))
        {
            _recycled.Add(obj);
        }
        obj.SetActive(false);
    }
}
