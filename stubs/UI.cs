// Stand-in for UnityEngine.UI (Button, Image, Slider, ScrollRect) and TMPro's TextMeshProUGUI: plain
// state, no rendering. Not Unity.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float clamped = System.Math.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}
