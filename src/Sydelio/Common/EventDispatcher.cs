using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Global publish/subscribe bus. Listeners are keyed by an EventKey, an int (EventID and GameEvent
    /// values, cast or not) or a string; each key set is apart from the others. Action and
    /// Action&lt;object&gt; listeners of one key all hear its dispatch, the latter with the payload.
    /// </summary>
    public static class EventDispatcher
    {
        private class Listener
        {
            public Delegate Callback;
            public Action<object> Invoke;
        }

        // A boxed EventKey, int or string: boxed values of different types never compare equal.
        private static readonly Dictionary<object, List<Listener>> listeners = new Dictionary<object, List<Listener>>();

        #region EventKey

        public static void AddListener(EventKey key, Action callback)
        {
            Add(key, callback, param => callback());
        }

        public static void AddListener(EventKey key, Action<object> callback)
        {
            Add(key, callback, callback);
        }

        public static void RemoveListener(EventKey key, Action callback)
        {
            Remove(key, callback);
        }

        public static void RemoveListener(EventKey key, Action<object> callback)
        {
            Remove(key, callback);
        }

        public static void Dispatch(EventKey key, object param = null)
        {
            Raise(key, param);
        }

        #endregion

        #region EventID

        public static void AddListener(EventID id, Action callback)
        {
            AddListener((int)id, callback);
        }

        public static void AddListener(EventID id, Action<object> callback)
        {
            AddListener((int)id, callback);
        }

        public static void RemoveListener(EventID id, Action callback)
        {
            RemoveListener((int)id, callback);
        }

        public static void RemoveListener(EventID id, Action<object> callback)
        {
            RemoveListener((int)id, callback);
        }

        public static void Dispatch(EventID id, object param = null)
        {
            Dispatch((int)id, param);
        }

        #endregion

        #region int

        public static void AddListener(int id, Action callback)
        {
            Add(id, callback, param => callback());
        }

        public static void AddListener(int id, Action<object> callback)
        {
            Add(id, callback, callback);
        }

        public static void AddListener<T>(int id, Action<T> callback)
        {
            Add(id, callback, param => callback((T)param));
        }

        public static void RemoveListener(int id, Action callback)
        {
            Remove(id, callback);
        }

        public static void RemoveListener(int id, Action<object> callback)
        {
            Remove(id, callback);
        }

        public static void RemoveListener<T>(int id, Action<T> callback)
        {
            Remove(id, callback);
        }

        public static void Dispatch(int id, object param = null)
        {
            Raise(id, param);
        }

        #endregion

        #region string

        public static void AddListener(string name, Action callback)
        {
            Add(name, callback, param => callback());
        }

        public static void RemoveListener(string name, Action callback)
        {
            Remove(name, callback);
        }

        /// <summary>
        /// Raises a named event; with log set, the dispatch and its number of listeners are logged.
        /// </summary>
        public static void Dispatch(string name, object param, bool log)
        {
            if (log)
            {
                Debug.Log($"EventDispatcher: {name} ({Count(name)} listeners)");
            }
            Raise(name, param);
        }

        #endregion

        #region Private

        private static void Add(object key, Delegate callback, Action<object> invoke)
        {
            if (callback == null)
            {
                return;
            }
            if (!listeners.TryGetValue(key, out List<Listener> list))
            {
                list = new List<Listener>();
                listeners[key] = list;
            }
            // A listener added twice is heard once, so a screen that subscribes on every enable
            // does not multiply its handler.
            if (list.Exists(l => l.Callback.Equals(callback)))
            {
                return;
            }
            list.Add(new Listener { Callback = callback, Invoke = invoke });
        }

        private static void Remove(object key, Delegate callback)
        {
            if (callback == null || !listeners.TryGetValue(key, out List<Listener> list))
            {
                return;
            }
            list.RemoveAll(l => l.Callback.Equals(callback));
            if (list.Count == 0)
            {
                listeners.Remove(key);
            }
        }

        private static int Count(object key)
        {
            return listeners.TryGetValue(key, out List<Listener> list) ? list.Count : 0;
        }

        private static void Raise(object key, object param)
        {
            if (!listeners.TryGetValue(key, out List<Listener> list))
            {
                return;
            }
            // A copy, so that listeners may add or remove listeners while the event runs; one removed
            // meanwhile is not called.
            foreach (Listener listener in list.ToArray())
            {
                if (!list.Contains(listener))
                {
                    continue;
                }
                try
                {
                    listener.Invoke(param);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        #endregion
    }
}
