// Stand-in for the Unity engine's UI, not the engine: images, buttons, texts and sliders keep
// their state; an Image whose raycastTarget is off takes no clicks (the host honours that).
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public bool raycastTarget = true;
        private float fill = 1;

        /// <summary>Kept within 0..1, as the engine does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class Button : Component
    {
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Slider : Component
    {
        public float value;
    }
}
