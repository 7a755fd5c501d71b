// Stand-in for the engine's UnityEngine.UI controls: Selectable, Button (a tap is onClick.Invoke on an
// active, interactable button), Toggle, Slider, Scrollbar, Dropdown, InputField, ScrollRect; and the
// layout components (LayoutGroup, GridLayoutGroup, AspectRatioFitter, GraphicRaycaster).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public Graphic targetGraphic { get; set; }

        /// <summary>
        /// Only the interactable flag counts here; Unity's Selectable also returns false when a
        /// parent CanvasGroup blocks interaction.
        /// </summary>
        public virtual bool IsInteractable() => interactable;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A player's tap: the click reaches the listeners only on an active, interactable button; what they throw is logged, as the engine's event system does.</summary>
        public bool Tap()
        {
            if (!IsActive() || !IsInteractable())
            {
                return false;
            }
            try
            {
                onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                // Unlike Unity's Toggle, setting isOn here notifies no ToggleGroup and updates no
                // checkmark graphic.
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;

        [field: SerializeField] public float minValue { get; set; }
        [field: SerializeField] public float maxValue { get; set; } = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                // Only clamped here. Unity's Slider also rounds when wholeNumbers is set, and
                // changing minValue or maxValue there re-clamps value, which this stub doesn't.
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v != m_Value)
                {
                    m_Value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class Scrollbar : Selectable
    {
        /// <summary>
        /// Stored as given; Unity's Scrollbar clamps size to 0..1.
        /// </summary>
        [field: SerializeField] public float size { get; set; } = 1;
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }

            public OptionData(string text, Sprite image)
            {
                this.text = text;
                this.image = image;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] private int m_Value;

        [field: SerializeField] public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get => m_Value;
            set
            {
                int v = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (v != m_Value)
                {
                    m_Value = v;
                    onValueChanged.Invoke(v);
                }
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";

        public SubmitEvent onValueChanged { get; set; } = new SubmitEvent();

        public string text
        {
            get => m_Text;
            set
            {
                // No characterLimit or content validation applies here, unlike Unity's InputField.
                string v = value ?? "";
                if (v != m_Text)
                {
                    m_Text = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Plain stored values here; in Unity these follow the content bounds, and setting one
        /// moves the content.
        /// </summary>
        [field: SerializeField] public float horizontalNormalizedPosition { get; set; }
        [field: SerializeField] public float verticalNormalizedPosition { get; set; } = 1;
    }

    public class LayoutGroup : UIBehaviour
    {
        [field: SerializeField] public TextAnchor childAlignment { get; set; }
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode
        {
            None,
            WidthControlsHeight,
            HeightControlsWidth,
            FitInParent,
            EnvelopeParent
        }

        [field: SerializeField] public AspectMode aspectMode { get; set; }
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}
