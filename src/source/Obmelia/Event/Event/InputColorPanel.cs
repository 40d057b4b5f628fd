using UnityEngine;
using UnityEngine.UI;

namespace GPM.PlayScene.Event
{
    // The screen tint left after an event's window closes: the base look, or the colour of a place
    public class InputColorPanel : MonoBehaviour
    {
        public enum Color { BASE, ROOM, LIGHTHOUSE }

        public static readonly UnityEngine.Color[] Tints = { new(1f, 1f, 1f, 0f), new(1f, 0.9f, 0.7f, 0.3f), new(0.2f, 0.3f, 0.6f, 0.3f) };

        public Image _image;
        public Color Current { get; private set; }

        public void Set(Color color)
        {
            Current = color;
            if (_image != null) _image.color = Tints[(int)color];
        }
    }
}
