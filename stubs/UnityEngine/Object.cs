// Stand-in for the engine's UnityEngine.Object: names, the engine's "destroyed equals null" rule,
// Instantiate (a deep copy of a hierarchy or an asset) and Destroy (at the end of the frame, or after t seconds).
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId = 1;

        [NonSerialized] private readonly int instanceId = nextId++;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool doomed;

        [SerializeField] private string m_Name;

        public virtual string name
        {
            get => m_Name;
            set => m_Name = value;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        /// <summary>
        /// worldPositionStays is not passed on, so it has no effect here, unlike Unity.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = (T)Cloner.Clone(original, parent, go =>
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            });
            return clone;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static void DestroyObject(Object obj) => Engine.Destroy(obj, 0);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        /// <summary>
        /// The empty body does nothing, unlike Unity, which keeps the target alive across scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.FindObjectOfType<T>();

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y))
            {
                return IsNull(x) && IsNull(y);
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => instanceId;

        public override string ToString() => $"{name} ({GetType().Name})";
    }
}
