// Stand-in for the engine's UnityEngine.EventSystems.UIBehaviour and UnityEngine.UI.Graphic,
// MaskableGraphic, Image and Text: nothing is drawn; what the code sets is kept.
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
            // An unset material gives a new Material that this graphic keeps, unlike Unity, which
            // returns the shared default material.
            get => m_Material ??= new Material();
            set => m_Material = value;
        }

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public float fillAmount { get; set; } = 1;

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }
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
