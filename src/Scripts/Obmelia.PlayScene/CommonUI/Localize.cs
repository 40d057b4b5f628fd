/*
 * Thin wrappers, under several class names in three namespaces, that all look text up through
 * LocalizeManager.LocalizeText. Only TextManager changes the key before the lookup. FontManager
 * loads a font from Resources by the current language. The async methods finish their work at once
 * and return a completed task.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // Text lookups of the play scene; all of them read the loaded localize table (LocalizeManager).
    public static class Localize
    {
        public static string GetId(string key) => LocalizeManager.LocalizeText(key);

        public static async UniTask SetTextAsync(Text text, string key)
        {
            // A null Text is skipped without error.
            if (text != null) text.text = LocalizeManager.LocalizeText(key);
            await UniTask.CompletedTask;
        }
    }

    public static class Localization
    {
        public static string GetText(string key) => LocalizeManager.LocalizeText(key);
        /// <summary>
        /// The key is the enum member's name, so a member Foo looks up "Foo".
        /// </summary>
        public static string GetUIText(Enum textID) => LocalizeManager.LocalizeText(textID.ToString());
    }

    // Keys written as "$KEY" in the UI prefabs.
    public static class TextManager
    {
        /// <summary>
        /// TrimStart removes every leading '$', so "$$KEY" and "$KEY" both look up "KEY".
        /// </summary>
        public static string GetText(string key) => LocalizeManager.LocalizeText(key.TrimStart('$'));
    }

    // Sets the font of the current language on every text of a window.
    public static class FontManager
    {
        public static async UniTask ApplyFont(Component root)
        {
            // The path is "Fonts/" plus the language's name. With no such asset, Resources.Load
            // returns null, and every text gets a null font.
            var font = Resources.Load<Font>($"Fonts/{OptionManager.Language}");
            // Passing true includes inactive children, so hidden texts get the font too.
            foreach (var text in root.GetComponentsInChildren<Text>(true)) text.font = font;
            await UniTask.CompletedTask;
        }
    }
}

namespace Obmelia.PlayScene.Home
{
    public static class LocalizationManager
    {
        public static string Localize(string key) => LocalizeManager.LocalizeText(key);
        public static string GetString(string key) => LocalizeManager.LocalizeText(key);
    }
}

namespace Obmelia.PlayScene.CommonUI
{
    public static class LocalizeKeys
    {
        /// <summary>
        /// Each key's value is its own name.
        /// </summary>
        public const string INPUT_NAME_TITLE = "INPUT_NAME_TITLE";
        public const string INPUT_NAME_GUIDE = "INPUT_NAME_GUIDE";
        public const string INPUT_NAME_ANNOUNCE = "INPUT_NAME_ANNOUNCE";
        public const string INPUT_NAME_SUBMIT_BUTTON_TEXT = "INPUT_NAME_SUBMIT_BUTTON_TEXT";
        public const string REWARDPOPUP_MAIN_TITLE = "REWARDPOPUP_MAIN_TITLE";
        public const string REWARDPOPUP_CLOSE_BUTTON = "REWARDPOPUP_CLOSE_BUTTON";
    }
}
