using System;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The event texts: localize keys turned into lines (with the speaker's name or a style), the gallery's names,
    // and a prefix (the text table) for the keys read while an action runs
    public static class TextTerms
    {
        public static class CommonTerms
        {
            public const string GalleryFavorPrefix = "GALLERY_FAVOR_";
            public const string GalleryFavorSubfix = "_NAME";
            public const string MonoLarge = "MonoLarge";
        }

        static string _prefix;

        public static string EventNameID(EventID eventID) => $"EVENT_{eventID}";

        public static string ToText(this string key) => LocalizeManager.LocalizeText(key);

        public static string ToTerm(this string key, CharacterID speaker = CharacterID.None)
        {
            var text = LocalizeManager.LocalizeText(_prefix == null ? key : $"{_prefix}/{key}");
            return speaker == CharacterID.None ? text : $"{speaker.CharacterName(true)}: {text}";
        }

        // A styled line (a narration in the font's colour and size)
        public static string ToTerm(this string key, Color color, float size, string font) =>
            $"<color=#{Hex(color.r)}{Hex(color.g)}{Hex(color.b)}><size={size * 100:0}%>{key.ToTerm()}</size></color>";

        static string Hex(float value) => ((int)Mathf.Round(Mathf.Clamp01(value) * 255)).ToString("X2");

        public static void ToTermPrefix(this string prefix, Action action)
        {
            var previous = _prefix;
            _prefix = prefix;
            try { action(); }
            finally { _prefix = previous; }
        }
    }
}
