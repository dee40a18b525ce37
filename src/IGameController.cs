using UnityEngine;

/// <summary>
/// The level's shared prefabs and scene objects, and its state.
/// </summary>
public class IGameController : MonoBehaviour
{
    public static IGameController Instance;
    public GameObject Bulet_BossSt5;
    public GameObject EffectNoCau;
    public GameObject CuaState5;
    public GameObject BoomSt5;
    public GameObject TankSt5;
    public GameObject BuletDo;
    public GameObject Bullet;
    public GameObject ItemDanR;
    public GameObject ItemDanM;
    public GameObject ItemDanF;
    public GameObject EnemyDieEffect;
    public int level;
    public int status_map2;
    public bool CameraPause;

    void Awake()
    {
        // Awake overwrites Instance, so with several controllers the last one awakened wins.
        Instance = this;
    }
}
