// Stand-in for TextMesh Pro (TMPro): text components as headless state holders.
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264,
        Left = 513, Center = 514, Right = 516, Justified = 520,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196,
    }

    public class TMP_FontAsset : ScriptableObject { }

    public class TMP_TextInfo
    {
        public int characterCount, lineCount;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public int maxVisibleCharacters { get; set; } = 99999;

        // Counts of the current text (tags not stripped)
        public TMP_TextInfo textInfo => new TMP_TextInfo
        {
            characterCount = _text.Length,
            lineCount = _text.Length == 0 ? 0 : _text.Split('\n').Length,
        };

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(StringBuilder sourceText) => text = sourceText?.ToString();
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : InputFieldBase
    {
        public TMP_Text textComponent { get; set; }
        public Graphic placeholder { get; set; }

        protected override void ShowText(string shown)
        {
            if (textComponent != null) textComponent.text = shown;
            if (placeholder != null) placeholder.enabled = shown.Length == 0;
        }
    }

    public class TMP_Dropdown : Dropdown
    {
        public new TMP_Text captionText { get; set; }
        protected override void ShowCaption(string caption) { if (captionText != null) captionText.text = caption; }
    }
}
