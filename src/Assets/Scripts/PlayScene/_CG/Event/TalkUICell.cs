using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.GameSystem
{
    // A talk bubble of the app UI: speaker, text, the character image and whether it is shown
    public class TalkUICell : MonoBehaviour
    {
        [SerializeField] public Text _nameText;
        [SerializeField] public Text _text;
        public Sprite CharacterImage;
        public TalkUICellId Id;
        public float Duration;

        public void SetCharacterImage(Sprite image) => CharacterImage = image;

        public void SetData(string name, string text, TalkUICellId id, float duration)
        {
            // A null name shows as empty. A missing text field is skipped.
            if (_nameText != null) _nameText.text = name ?? string.Empty;
            if (_text != null) _text.text = text;
            // The ID and duration are stored even when a text field is missing.
            Id = id;
            Duration = duration;
        }

        // Shows the bubble
        public void Show() => gameObject.SetActive(true);
    }
}
