// Stand-in for Unity's UI (UnityEngine.UI): the values that the scripts read and set. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue = 0, maxValue = 1;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
