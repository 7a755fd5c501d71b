// Stand-in for the engine's renderers and art: Renderer, SpriteRenderer, MeshRenderer, Material,
// Sprite. Nothing is drawn; the values the code sets are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public Material material { get; set; } = new Material();
        [field: SerializeField] public int sortingOrder { get; set; }
        [field: SerializeField] public string sortingLayerName { get; set; } = "Default";

        /// <summary>
        /// These bounds only scale a fixed local size around the transform's position and ignore
        /// rotation. Unity's bounds enclose the renderer's actual world geometry.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(LocalSize(), transform.lossyScale));

        protected virtual Vector3 LocalSize() => Vector3.one;
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public Vector2 size { get; set; } = Vector2.one;

        protected override Vector3 LocalSize() => sprite != null ? (Vector3)sprite.bounds.size : (Vector3)size;
    }

    public class MeshRenderer : Renderer
    {
    }

    [Serializable]
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color v) ? v : Color.white;
    }

    [Serializable]
    public class Sprite : Object
    {
        [field: SerializeField] public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
        public float pixelsPerUnit { get; set; } = 100;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
    }
}
