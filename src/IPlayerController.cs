using UnityEngine;

public class IPlayerController : MonoBehaviour
{
    public static IPlayerController Instance;
    // The layers that count as ground on map 2.
    public LayerMask GroundMap2;

    void Awake()
    {
        Instance = this;
    }
}
