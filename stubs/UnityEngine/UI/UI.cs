// Stand-in for UnityEngine.UI: graphics, selectables, scroll views and masks hold their data only.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        private Sprite m_OverrideSprite;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => m_OverrideSprite ? m_OverrideSprite : sprite; set => m_OverrideSprite = value; }
        public Type type { get; set; }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;
        public bool preserveAspect { get; set; }
        public bool fillCenter { get; set; } = true;
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white };
    }

    public class Selectable : MonoBehaviour
    {
        public Graphic targetGraphic { get; set; }
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        /// <summary>
        /// A stored number here; in Unity, setting it moves the content within the viewport, and
        /// reading it is worked out from their bounds.
        /// </summary>
        public float verticalNormalizedPosition { get; set; }
    }

    public class RectMask2D : MonoBehaviour { }
}
