// A plain stand-in of the Unity engine's UI: images, texts, the slider and buttons.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Slider : Component
    {
        float current;
        public float maxValue = 1;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }

    /// <summary>onClick is the action that the scene gives the button.</summary>
    public class Button : Component
    {
        public Action onClick;
    }
}
