using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    // After its event, waits for the next mini-game the player finishes and tells the MiniGameEvent channel
    public class DetectMiniGameEvent : MissionDialogueEvent
    {
        public DetectMiniGameEvent(EventID eventID) : base(eventID) { }

        public override async UniTask Execute(DialogueManager manager)
        {
            await base.Execute(manager);
            Action<MiniGameID> onEnd = null;
            onEnd = id =>
            {
                MiniGameManager.Instance.OnMiniGameEnd -= onEnd;
                runws<MiniGameEvent>.Raise();
            };
            MiniGameManager.Instance.OnMiniGameEnd += onEnd;
        }
    }
}
