/*
 * Flies a thrown crutch in phases. OnEnable resets it to gravity-free flight, Update reapplies the
 * current velocity each frame, and touching Ground or Rock switches it to the upward velocity.
 * Once it reaches the boss's x position, it stops and falls with gravity 4. An Enemy-layer contact
 * stops it and returns it to the pool, and goRight picks the r-prefixed velocities.
 */
using UnityEngine;
using DG.Tweening;

public class BossCrutch : BossWeapon
{
    public Boss owner;
    public Rigidbody2D m_Rigidbody;
    public DOTweenAnimation rotationAnim;
    public Vector2 NormalVelocity = new Vector2(-20, 0);
    public Vector2 HorizontalVelocity = new Vector2(-20, 0);
    public Vector2 UpVelocity = new Vector2(-20, 0);
    public Vector2 rHorizontalVelocity = new Vector2(-20, 0);
    public Vector2 rUpVelocity = new Vector2(-20, 0);
    private bool moveUp;
    private bool drop;
    private bool dropped;

    public bool goRight;

    void OnEnable()
    {
        // Runs at each spawn, so a crutch taken again from the pool flies anew. Gravity stays off
        // until the drop, so only the set velocity moves it.
        moveUp = drop = dropped = false;
        m_Rigidbody.gravityScale = 0;
        NormalVelocity = goRight ? rHorizontalVelocity : HorizontalVelocity;
        rotationAnim.DOPlay();
    }

    // Update is called once per frame
    void Update()
    {
        move();
    }

    void move()
    {
        // After an enemy contact or once the boss is dead, velocity is no longer reassigned.
        if (dropped || Boss.instance.State == BossState.DEAD)
        {
            return;
        }

        if (goRight)
        {
            if (moveUp)
            {
                // The drop fires once: going right, at or left of the boss x; going left, at or
                // right of it.
                if (transform.position.x <= Boss.instance.transform.position.x && !drop)
                {
                    drop = true;
                    m_Rigidbody.velocity = Vector2.zero;
                    m_Rigidbody.gravityScale = 4;
                }
            }
        }
        else if (moveUp)
        {
            if (transform.position.x >= Boss.instance.transform.position.x && !drop)
            {
                drop = true;
                m_Rigidbody.velocity = Vector2.zero;
                m_Rigidbody.gravityScale = 4;
            }
        }

        if (drop)
        {
            return;
        }

        // Reassigned every frame until the drop, overriding any change physics made since the last
        // frame.
        m_Rigidbody.velocity = NormalVelocity;
    }

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.layer == LayerMask.NameToLayer("Ground") ||
            coll.gameObject.layer == LayerMask.NameToLayer("Rock"))
        {
            moveUp = true;
            NormalVelocity = goRight ? rUpVelocity : UpVelocity;
            rotationAnim.enabled = true;
        }
        else if (coll.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            m_Rigidbody.gravityScale = 0;
            m_Rigidbody.velocity = Vector2.zero;
            rotationAnim.DOKill();
            dropped = true;
            gameObject.Recycle();
        }
    }
}
