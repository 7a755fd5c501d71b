// Stand-in for the engine's Camera, Canvas (and RenderMode), AudioSource, AudioClip, Animator and
// ParticleSystem: values are kept; a sound or particle "plays" as a state the code and tests can read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unlike Unity, which takes only an enabled camera, this stub ignores the Camera's own
        /// enabled flag and only needs its object to be active.
        /// </summary>
        public static Camera main => Engine.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        [field: SerializeField] public float orthographicSize { get; set; } = 5;
        [field: SerializeField] public Color backgroundColor { get; set; } = Color.black;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Always treated as orthographic with no rotation, and z is returned as given, whereas
            // Unity takes z as a distance in front of the camera and offsets from the camera's
            // position.
            float h = orthographicSize * 2;
            float w = h * aspect;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width - 0.5f) * w, p.y + (position.y / Screen.height - 0.5f) * h, position.z);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        [field: SerializeField] public RenderMode renderMode { get; set; }
        [field: SerializeField] public Camera worldCamera { get; set; }
        [field: SerializeField] public int sortingOrder { get; set; }
        [field: SerializeField] public string sortingLayerName { get; set; } = "Default";
        [field: SerializeField] public bool overrideSorting { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1;
        [field: SerializeField] public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>Every clip played by any source, in order (no sound device here).</summary>
        public static readonly List<string> Played = new List<string>();

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null)
            {
                Played.Add(clip.name);
            }
        }

        public void PlayOneShot(AudioClip c)
        {
            if (c != null)
            {
                Played.Add(c.name);
            }
        }

        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private MainModule mainModule = new MainModule();

        public bool isPlaying { get; private set; }

        public MainModule main => mainModule;

        public void Play() => isPlaying = true;

        [Serializable]
        public class MainModule
        {
            public float startLifetimeMultiplier;
        }
    }
}
