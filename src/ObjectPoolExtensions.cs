using System.Collections.Generic;
using Sydelio.Common;
using UnityEngine;

/// <summary>
/// Spawn clones a prefab, reusing a recycled clone of the same prefab when one is free, and
/// activates it. Recycle deactivates a spawned object and gives it back to its prefab's pool; an
/// object that was not spawned is only deactivated.
/// </summary>
public static class ObjectPoolExtensions
{
    /// <summary>The clones of one prefab: those in use and those free to reuse.</summary>
    private class PrefabPool : IPool<GameObject>
    {
        private readonly GameObject prefab;
        private readonly HashSet<GameObject> spawned = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        private readonly Stack<GameObject> free = new Stack<GameObject>();

        public PrefabPool(GameObject prefab)
        {
            this.prefab = prefab;
        }

        public GameObject Spawn()
        {
            while (free.Count > 0)
            {
                GameObject reused = free.Pop();
                // A recycled clone may have been destroyed since (a scene change, ClearChilds).
                if (reused != null)
                {
                    spawned.Add(reused);
                    return reused;
                }
            }
            spawned.RemoveWhere(Forget);
            GameObject clone = Object.Instantiate(prefab, PoolRoot, false);
            clone.SetActive(false);
            owners[clone] = this;
            spawned.Add(clone);
            return clone;
        }

        private static bool Forget(GameObject clone)
        {
            if (clone != null)
            {
                return false;
            }
            owners.Remove(clone);
            return true;
        }

        public bool Despawn(GameObject obj)
        {
            if (!spawned.Remove(obj))
            {
                return false;
            }
            free.Push(obj);
            return true;
        }

        /// <summary>Puts a clone back to the prefab's own local placement, as a new clone has it.</summary>
        public void Reset(Transform t)
        {
            t.localPosition = prefab.transform.localPosition;
            t.localRotation = prefab.transform.localRotation;
            t.localScale = prefab.transform.localScale;
        }
    }

    // Keyed by reference: the engine's Object equality makes destroyed objects equal to one another.
    private static readonly Dictionary<GameObject, PrefabPool> pools = new Dictionary<GameObject, PrefabPool>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<GameObject, PrefabPool> owners = new Dictionary<GameObject, PrefabPool>(ReferenceEqualityComparer.Instance);
    private static GameObject poolRoot;

    /// <summary>The inactive object that holds the free clones.</summary>
    private static Transform PoolRoot
    {
        get
        {
            if (poolRoot == null)
            {
                poolRoot = new GameObject("ObjectPool");
                poolRoot.SetActive(false);
                Object.DontDestroyOnLoad(poolRoot);
            }
            return poolRoot.transform;
        }
    }

    #region Spawn

    public static GameObject Spawn(this GameObject prefab)
    {
        GameObject obj = Take(prefab, null);
        return Place(obj);
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent)
    {
        GameObject obj = Take(prefab, parent);
        return Place(obj);
    }

    /// <summary>Spawns at a world position, with no parent.</summary>
    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        GameObject obj = Take(prefab, null);
        obj.transform.position = position;
        return Place(obj);
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 localPosition)
    {
        GameObject obj = Take(prefab, parent);
        obj.transform.localPosition = localPosition;
        return Place(obj);
    }

    /// <summary>Spawns at a position and rotation local to the parent (world ones without a parent).</summary>
    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
    {
        GameObject obj = Take(prefab, parent);
        obj.transform.localPosition = position;
        obj.transform.localRotation = rotation;
        return Place(obj);
    }

    #endregion

    #region Recycle

    public static void Recycle(this GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.SetActive(false);
        if (owners.TryGetValue(obj, out PrefabPool pool) && pool.Despawn(obj))
        {
            NotifyPoolables(obj, false);
            obj.transform.SetParent(PoolRoot, false);
        }
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        if (obj != null)
        {
            obj.gameObject.Recycle();
        }
    }

    /// <summary>True when the object is a clone made by Spawn (in use or free).</summary>
    internal static bool IsPooled(GameObject obj)
    {
        return obj != null && owners.ContainsKey(obj);
    }

    #endregion

    #region Private

    /// <summary>An inactive clone of the prefab under parent, at the prefab's local placement.</summary>
    private static GameObject Take(GameObject prefab, Transform parent)
    {
        if (prefab == null)
        {
            throw new System.ArgumentNullException(nameof(prefab));
        }
        if (!pools.TryGetValue(prefab, out PrefabPool pool))
        {
            pool = new PrefabPool(prefab);
            pools[prefab] = pool;
        }
        GameObject obj = pool.Spawn();
        obj.transform.SetParent(parent, false);
        pool.Reset(obj.transform);
        return obj;
    }

    private static GameObject Place(GameObject obj)
    {
        obj.SetActive(true);
        NotifyPoolables(obj, true);
        return obj;
    }

    private static void NotifyPoolables(GameObject obj, bool spawned)
    {
        foreach (IPoolable poolable in obj.GetComponents<IPoolable>())
        {
            poolable.IsSpawned = spawned;
            if (spawned)
            {
                poolable.OnSpawned();
            }
        }
    }

    #endregion
}
