// Stand-in for Unity's UI: Canvas, Text, Image, RawImage, Slider, Button.
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        [SerializeField] float m_FillAmount = 1;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get { return m_Value; }
            set
            {
                // Always clamped to 0..1 here; Unity clamps to minValue and maxValue, which are 0
                // and 1 only by default.
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
