/*
 * Flags whether an object takes part in parallax and can save its world position and restore it
 * later; the saved value is serialized but hidden in the inspector.
 */
using UnityEngine;

public class ParallaxOption : MonoBehaviour
{
    public bool moveParallax;

    [SerializeField, HideInInspector]
    Vector3 storedPosition;

    public void SavePosition ()
    {
        storedPosition = transform.position;
    }

    public void RestorePosition ()
    {
        transform.position = storedPosition;
    }
}
