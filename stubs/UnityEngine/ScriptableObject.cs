// Stand-in for the engine's UnityEngine.ScriptableObject: a data asset; Instantiate gives a deep copy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.Call(so, "Awake");
            Engine.Call(so, "OnEnable");
            return so;
        }

        internal static ScriptableObject Copy(ScriptableObject original)
        {
            ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
            Cloner.CopyPlain(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
