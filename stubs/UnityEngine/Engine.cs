// The frame loop of the engine stand-in (the engine itself is not in this repository): it keeps the
// scene's objects, sends Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable and OnDestroy
// in the engine's order, runs coroutines, Invoke and timed Destroy, and advances one frame per Step.
// host/ and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<(Object obj, float due)> timedDestroys = new List<(Object, float)>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly List<Action> posted = new List<Action>();
        private static float fixedAccumulator;

        /// <summary>Runs once a frame after the scripts' Update and coroutines (plug-in stand-ins: tweens, animations).</summary>
        public static event Action FrameUpdated;

        /// <summary>Runs when the scene is cleared, so that plug-in stand-ins drop their state.</summary>
        public static event Action Cleared;

        public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();

        public static IEnumerable<GameObject> Roots() => AllObjects().Where(g => g.transform.parent == null);

        /// <summary>Advances one frame of dt seconds (real time; scaled by Time.timeScale for the game).</summary>
        public static void Step(float dt = 1f / 60f)
        {
            Time.Advance(dt);
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                RunStarts();
                float frameDelta = Time.SwapDelta(Time.fixedDeltaTime);
                foreach (MonoBehaviour b in Live())
                {
                    Call(b, "FixedUpdate");
                }
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.SwapDelta(frameDelta);
            }
            RunStarts();
            foreach (MonoBehaviour b in Live())
            {
                Call(b, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            FrameUpdated?.Invoke();
            RunPosted();
            foreach (MonoBehaviour b in Live())
            {
                Call(b, "LateUpdate");
            }
            RunCoroutines(true);
            foreach (var d in timedDestroys.Where(d => d.due <= Time.time).ToList())
            {
                timedDestroys.Remove(d);
                destroyQueue.Add(d.obj);
            }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
        }

        /// <summary>Runs frames until the given seconds of real time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-6f; t += dt)
            {
                Step(dt);
            }
        }

        /// <summary>Destroys every object and resets time, prefs stay: a new scene.</summary>
        public static void Clear()
        {
            foreach (GameObject g in Roots().ToList())
            {
                DestroyNow(g);
            }
            objects.Clear();
            behaviours.Clear();
            invocations.Clear();
            timedDestroys.Clear();
            destroyQueue.Clear();
            posted.Clear();
            fixedAccumulator = 0;
            Time.Reset();
            Cleared?.Invoke();
        }

        /// <summary>Runs an action on the next frame (a service stand-in answering later, on the main thread).</summary>
        public static void Post(Action action)
        {
            posted.Add(action);
        }

        private static void RunPosted()
        {
            List<Action> due = posted.ToList();
            posted.Clear();
            foreach (Action action in due)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static List<MonoBehaviour> Live() => behaviours.Where(b => b.started && b.isActiveAndEnabled && !Doomed(b)).ToList();

        private static bool Doomed(Component c) => c.doomed || c.owner.doomed;

        private static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = behaviours.Where(b => !b.started && b.awoken && b.isActiveAndEnabled && !Doomed(b)).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in pending)
                {
                    if (!b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        if (Call(b, "Start") is IEnumerator routine)
                        {
                            b.StartCoroutine(routine);
                        }
                    }
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in invocations.Where(i => i.due <= Time.time + 1e-5f).ToList())
            {
                if (inv.target.destroyed)
                {
                    invocations.Remove(inv);
                    continue;
                }
                if (inv.repeat > 0)
                {
                    inv.due += inv.repeat;
                }
                else
                {
                    invocations.Remove(inv);
                }
                Call(inv.target, inv.method);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
            {
                foreach (Coroutine c in b.coroutines.ToList())
                {
                    if (c.IsReady(endOfFrame) && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        c.Advance();
                    }
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == target && i.method == method);
        }

        internal static void Register(GameObject g)
        {
            objects.Add(g);
        }

        /// <summary>Takes an object out of the scene: it stays as an asset (a prefab or a template), never found, never run.</summary>
        public static void Unregister(GameObject g)
        {
            bool was = g.activeInHierarchy;
            objects.Remove(g);
            g.isAsset = true;
            ActiveChanged(g, was);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (c.gameObject.activeInHierarchy)
                {
                    Wake(b);
                }
            }
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.isActiveAndEnabled && !b.enableSent)
            {
                b.enableSent = true;
                Call(b, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour b, bool stopCoroutines)
        {
            if (b.enableSent)
            {
                b.enableSent = false;
                Call(b, "OnDisable");
            }
            if (stopCoroutines)
            {
                b.StopAllCoroutines();
            }
        }

        internal static void EnabledChanged(Behaviour c, bool wasActiveAndEnabled)
        {
            if (!(c is MonoBehaviour b) || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (b.isActiveAndEnabled && !wasActiveAndEnabled)
            {
                Wake(b);
            }
            else if (!b.isActiveAndEnabled && wasActiveAndEnabled)
            {
                Sleep(b, false);
            }
        }

        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            bool now = g.activeInHierarchy;
            if (now == wasActive)
            {
                return;
            }
            Propagate(g.transform, now, true);
        }

        private static void Propagate(Transform t, bool active, bool root = false)
        {
            if ((!root && !t.gameObject.activeSelf) || t.gameObject.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.destroyed || b.owner != t.gameObject)
                {
                    continue;
                }
                if (active)
                {
                    if (t.gameObject.activeInHierarchy)
                    {
                        Wake(b);
                    }
                }
                else
                {
                    Sleep(b, true);
                }
            }
            foreach (Transform child in t.children.ToList())
            {
                Propagate(child, active);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            if (t > 0)
            {
                timedDestroys.Add((obj, Time.time + t));
            }
            else if (!destroyQueue.Contains(obj))
            {
                obj.doomed = true;
                destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in g.components.ToList())
                {
                    DestroyComponent(c);
                }
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Transform tr)
            {
                DestroyNow(tr.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Sleep(b, true);
                if (b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                behaviours.Remove(b);
                invocations.RemoveAll(i => i.target == b);
            }
            c.destroyed = true;
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in AllObjects())
            {
                if (g.activeInHierarchy && g.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Sends an engine message (a method by name, of any access) to one script; its exceptions are logged as the engine does.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method, args.Length), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                }
                methods[(type, method, args.Length)] = m;
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Sends a message to every script on a game object (the engine's SendMessage).</summary>
        public static void Send(GameObject target, string method, params object[] args)
        {
            // A message that no script handles is dropped silently here, unlike Unity's
            // SendMessage, which logs an error by default.
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.isActiveAndEnabled || method.StartsWith("On"))
                {
                    Call(b, method, args);
                }
            }
        }
    }
}
