// Stand-in for TextMeshPro: text components and the input field hold their data; the host types by setting text.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft = 257, Top = 258, Left = 513, Center = 514, MidlineLeft = 4097 }
    public enum TextWrappingModes { NoWrap = 0, Normal = 1, PreserveWhitespace = 2, PreserveWhitespaceNoWrap = 3 }

    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }
        public float fontSize { get; set; } = 36f;
        public bool enableAutoSizing { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TextWrappingModes textWrappingMode { get; set; } = TextWrappingModes.Normal;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        [System.Serializable]
        public class OnChangeEvent : UnityEvent<string> { }
        [System.Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        private string m_Text = "";
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public bool isFocused { get; private set; }
        public TMP_Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public RectTransform textViewport { get; set; }
        public LineType lineType { get; set; }
        public int characterLimit { get; set; }
        public bool restoreOriginalTextOnEscape { get; set; } = true;
        public bool richText { get; set; } = true;
        public bool customCaretColor { get; set; }
        public Color caretColor { get; set; }
        public Color selectionColor { get; set; }

        public string text { get => m_Text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        private void SetText(string value, bool notify)
        {
            value ??= "";
            if (lineType == LineType.SingleLine) value = value.Replace("\n", "").Replace("\r", "");
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (value == m_Text) return;
            m_Text = value;
            if (textComponent) textComponent.text = value;
            if (placeholder) placeholder.enabled = value.Length == 0;
            if (notify) onValueChanged.Invoke(value);
        }

        public void ActivateInputField()
        {
            if (!isActiveAndEnabled) return;
            // Focus is set at once here; in TextMeshPro, ActivateInputField only requests
            // activation, and isFocused turns true on a later update.
            isFocused = true;
        }

        /// <summary>
        /// Only clears focus in this stub; TextMeshPro's version also ends the edit and raises
        /// onEndEdit, an event this stub does not define.
        /// </summary>
        public void DeactivateInputField(bool clearSelection = false) { isFocused = false; }
        protected virtual void OnDisable() { DeactivateInputField(); }
    }
}
