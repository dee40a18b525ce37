using UnityEngine;

/// <summary>
/// Base of the enemies and the boss shots: HP, animator and sprite, and the hit a player shot deals.
/// </summary>
public class IEnemyBasic : MonoBehaviour
{
    public int HpEnemy;
    public Animator EnemyAni;
    public SpriteRenderer sprite;
    private int _hpStart;

    void Awake()
    {
        _hpStart = HpEnemy;
    }

    public virtual void OnEnable()
    {
        // A pooled enemy or shot comes back whole.
        EnemyAni = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        HpEnemy = _hpStart;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Each player shot takes one HP; the subclasses decide when HP at zero kills them.
    /// </summary>
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "danThuong" || other.tag == "danM" || other.tag == "danS" || other.tag == "danL" || other.tag == "danF")
        {
            HpEnemy--;
        }
    }
}
