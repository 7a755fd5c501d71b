// Stand-in for the engine's UnityEngine.EventSystems.UIBehaviour and UnityEngine.UI.Graphic,
// MaskableGraphic, Image, Text and RawImage: nothing is drawn; what the code sets is kept.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public virtual Material material
        {
            get => m_Material ??= new Material();
            set => m_Material = value;
        }

        [field: SerializeField] public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform => (RectTransform)transform;

        public virtual void SetAllDirty()
        {
        }
    }

    public class MaskableGraphic : Graphic
    {
        [field: SerializeField] public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public float fillAmount { get; set; } = 1;
        [field: SerializeField] public bool preserveAspect { get; set; }
        [field: SerializeField] public Type type { get; set; }

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [field: SerializeField] public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }

        [field: SerializeField] public int fontSize { get; set; } = 14;
        [field: SerializeField] public TextAnchor alignment { get; set; }
    }
}

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}
