// Stand-in for the TextMesh Pro plug-in (TMPro): TMP_Text and TextMeshProUGUI keep the
// text and font size the code sets; nothing is laid out or drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private float m_fontSize = 36;

        /// <summary>The shown text; never null (null is kept as "").</summary>
        public virtual string text
        {
            get => m_text;
            set => m_text = value ?? "";
        }

        public float fontSize
        {
            get => m_fontSize;
            set => m_fontSize = value;
        }
    }

    /// <summary>The UI (canvas) text component.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
