/*
 * Show trims single quotes from the text, records the message, turns the balloon on and displays
 * it. WordWrap later reflows a message by a fixed character width. It updates the label only if
 * that message is still the latest one shown.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event
{
    // The event scenes' message balloon: shows the latest message and keeps the ones shown
    public class Communicator : MonoBehaviour
    {
        public const float CharWidth = 28f;

        [SerializeField] public Text _text;
        public readonly List<MessageText> Messages = new();

        public MessageText Show(MessageText.MessageType type, string text, int face = 0)
        {
            var message = new MessageText { Type = type, Text = text.Trim('\''), Face = face };
            Messages.Add(message);
            gameObject.SetActive(true);
            if (_text != null) _text.text = message.Text;
            return message;
        }

        // Breaks the message into lines of as many characters as the width holds
        public void WordWrap(MessageText message, float width)
        {
            if (message == null) return;
            message.WrapWidth = width;
            // For example, a width of 100 gives 100 / 28 = 3 characters per line, and any width
            // under 28 still gives 1.
            int perLine = Mathf.Max(1, (int)(width / CharWidth));
            var text = new StringBuilder();
            for (int i = 0; i < message.Text.Length; i++)
            {
                // A break goes before every perLine-th character, so "abcdefg" at 3 per line
                // becomes abc, def and g on three lines.
                if (i > 0 && i % perLine == 0) text.Append('\n');
                text.Append(message.Text[i]);
            }
            message.Text = text.ToString();
            if (_text != null && Messages.Count > 0 && Messages[^1] == message) _text.text = message.Text;
        }
    }
}
