using UnityEngine;
using Utage;

namespace Obmelia.Host
{
    // The scenario's view: its message window (System/AdvEngine/MessageWindow) with the speaker's name, the name panel
    // that shows only while someone speaks (both told by the window manager's text change), and the game's language
    // manager, which reads the scenario's cells in the language of the options.
    public static partial class Scenes
    {
        static partial void BuildScenarioView(AdvEngine engine)
        {
            engine.languageManager = ScriptableObject.CreateInstance<CustomLanguageManager>();
            engine.uiManager = engine.gameObject.AddComponent<AdvUguiManager>();
            var window = Add<AdvUguiMessageWindow>(engine.transform, "MessageWindow");
            // while it shows a line, the window covers the screen on Utage's canvas over the scenes and takes the pointer
            window.gameObject.AddComponent<Canvas>().sortingOrder = 100;
            window.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            window.gameObject.AddComponent<UnityEngine.UI.Image>().color = Color.clear;
            window.RectTransform.anchorMin = Vector2.zero;
            window.RectTransform.anchorMax = Vector2.one;
            window.gameObject.SetActive(false);
            var namePanel = window.gameObject.AddComponent<AdvNameTextPanel>();
            namePanel._panelGameObject = Go(window.transform, "NamePanel");
            window.nameText = Add<UguiNovelText>(window.transform, "Name");
            window.text = Add<UguiNovelText>(window.transform, "Text");
            var nameText = window.gameObject.AddComponent<AdvNameText>();
            nameText._nameText = window.nameText;
            engine.MessageWindowManager.OnTextChange.AddListener(namePanel.UpdatePanel);
            engine.MessageWindowManager.OnTextChange.AddListener(_ => nameText.OnChangeText());
        }
    }
}
