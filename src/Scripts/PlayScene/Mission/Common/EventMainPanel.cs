/*
 * Pairs an event's dialogue UI with an Image for its see-through background, reusing the panel's
 * Image or adding one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.UI
{
    // The dialogue panel an event shows on, with its see-through background
    public class EventMainPanel
    {
        public readonly HeroineDialogueUI DialogueUI;
        public readonly Image TranslucentBackgroundImage;

        public EventMainPanel(HeroineDialogueUI dialogueUI)
        {
            DialogueUI = dialogueUI;
            // With no dialogue UI or main panel, a new object named EventPanel holds the image
            // instead.
            var panel = dialogueUI != null && dialogueUI._mainPanel != null ? dialogueUI._mainPanel : new GameObject("EventPanel");
            TranslucentBackgroundImage = panel.GetComponent<Image>() != null ? panel.GetComponent<Image>() : panel.AddComponent<Image>();
        }
    }
}
