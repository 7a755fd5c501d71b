using UnityEngine;

/// <summary>
/// Base of the boss's projectiles: it moves every frame of play (DoMove), hurts the hero it touches
/// by the boss's damage and then breaks (InpactOnPlayer), and goes back to its pool after lifeTime
/// seconds.
/// </summary>
public class Bullet : MonoBehaviour, IEnemyBullet
{
    [SerializeField] protected float speed = 8f;
    [SerializeField] protected float lifeTime = 5f;
    protected bool goRight;
    protected Boss ownerBoss;

    private float age;

    protected virtual void OnEnable()
    {
        age = 0f;
    }

    protected virtual void Update()
    {
        if (!GameManager.Instance || GameManager.Instance.gameState != GameState.Playing)
        {
            return;
        }
        DoMove();
        age += Time.deltaTime;
        if (age >= lifeTime)
        {
            DestroyMe();
        }
    }

    protected virtual void DoMove()
    {
        transform.localPosition += (goRight ? Vector3.right : Vector3.left) * Time.deltaTime * speed;
    }

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        var player = coll.GetComponent<PlayerController>();
        if (player == null || player.IsDead)
        {
            return;
        }
        player.TakeDamage(ownerBoss != null && ownerBoss.info != null ? ownerBoss.info.Damage : 0);
        InpactOnPlayer();
    }

    public virtual void InpactOnPlayer()
    {
        DestroyMe();
    }

    public void DestroyMe()
    {
        gameObject.Recycle();
    }
}
