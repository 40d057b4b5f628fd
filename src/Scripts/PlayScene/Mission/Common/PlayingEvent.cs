using System;
using PelleTec.UI.Simple;
using Obmelia.PlayScene.CommonUI;

namespace Obmelia.PlayScene.UI
{
    // An event being started by EventUtil: its dialogue context, what closes with it, and the UI it shows on
    public class PlayingEvent
    {
        [Flags]
        public enum CloseType { None = 0, CloseUI = 1, ContextInit = 2 }

        public EventID EventID;
        public EventContext Context = new();
        public CloseType CloseOption = CloseType.CloseUI;

        public readonly SpriteStandController SpriteStandController = new();
        public readonly EventSaveAccess SaveManager = new();
        EventMainPanel _mainPanel;

        public SpriteStandController spriteStand => SpriteStandController;
        public EventMainPanel MainPanel => _mainPanel ??= new EventMainPanel(CommonUIManager.Instance != null ? CommonUIManager.Instance.GetComponentInChildren<HeroineDialogueUI>(true) : null);
    }
}
