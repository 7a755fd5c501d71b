using System;
using UnityEngine;

/// <summary>
/// Keeps its object near Target plus DiffFollow, easing toward it each frame; a follower that does
/// not fly keeps its own height. When it sets off it tells the pet which way it flies, and when it
/// arrives it calls OnFinishFollow.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform Target;
    public Vector2 DiffFollow;
    public bool IsFly;
    public Action OnFinishFollow;

    [SerializeField] private float followSpeed = 4f;
    [SerializeField] private float startDistance = 0.6f;
    [SerializeField] private float stopDistance = 0.1f;

    private bool following;
    private bool? goingRight;
    private PetBase pet;

    private void Awake()
    {
        pet = GetComponent<PetBase>();
    }

    private void Update()
    {
        if (Target == null || !Target.gameObject.activeInHierarchy)
        {
            return;
        }
        Vector3 position = transform.position;
        Vector3 goal = Target.position + (Vector3)DiffFollow;
        if (!IsFly)
        {
            goal.y = position.y;
        }
        goal.z = position.z;

        float distance = Vector2.Distance(position, goal);
        if (!following)
        {
            if (distance < startDistance)
            {
                return;
            }
            following = true;
            goingRight = null;
        }

        bool right = goal.x > position.x;
        if (pet && goingRight != right)
        {
            goingRight = right;
            pet.SetIsFlying(right);
        }

        transform.position = Vector3.Lerp(position, goal, Mathf.Clamp01(followSpeed * Time.deltaTime));
        if (Vector2.Distance(transform.position, goal) <= stopDistance)
        {
            following = false;
            OnFinishFollow?.Invoke();
        }
    }
}
