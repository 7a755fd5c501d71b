/*
 * Moves a boss projectile horizontally. Init places it and mirrors its 0.8 scale by direction,
 * DoMove forces the speed sign from goRight, and a player hit spawns the break effect and recycles
 * it.
 */
using UnityEngine;

public class Boss2Ball : Bullet
{
    [SerializeField] private GameObject _brokenEF;
    [SerializeField] private Transform _efSpawnPoint;

    public void Init(Vector3 position, Boss owner, bool right = false)
    {
        transform.position = position;
        ownerBoss = owner;
        goRight = right;
        transform.localScale = new Vector3(goRight ? 0.8f : -0.8f, 0.8f);
    }

    protected override void DoMove()
    {
        speed = goRight ? Mathf.Abs(speed) : -Mathf.Abs(speed);
        transform.localPosition += Vector3.right * Time.deltaTime * speed;
    }

    
    public override void InpactOnPlayer()
    {
        _brokenEF.Spawn(_efSpawnPoint.position);
        gameObject.Recycle();
    }
}
