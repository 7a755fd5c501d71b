using Sydelio.Common;
using UnityEngine;

/// <summary>
/// Base of the game's services (billing, ads, sign-in, cloud save, remote config): one object each,
/// found in the scene or made on first use through Instance (Singleton). OnAwake runs at Start,
/// after every object present at load has had its Awake, so a service looks up the others there.
/// </summary>
public abstract class MonoService<T> : Singleton<T>, IService where T : MonoBehaviour
{
    private void Start()
    {
        OnAwake();
    }

    /// <summary>
    /// A service that needs no other service has nothing to do here.
    /// </summary>
    public virtual void OnAwake()
    {
    }
}
