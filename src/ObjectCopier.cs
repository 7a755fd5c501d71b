using UnityEngine;

/// <summary>
/// Deep copies of serializable objects.
/// </summary>
public static class ObjectCopier
{
    /// <summary>A deep copy of the serialized fields of a [Serializable] object (null stays null).</summary>
    public static T Clone<T>(T source)
    {
        if (source == null)
        {
            return default;
        }
        return (T)JsonUtility.FromJson(JsonUtility.ToJson(source), source.GetType());
    }
}
