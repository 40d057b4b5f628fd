using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.UI
{
    public static class UIUtil
    {
        // a context without lines: the event plays its own scenario
        public static EventContext EmptyPlayingEventContext => new();

        // Shows the mission's guide line of the step; ends when the player goes on, then onNext runs
        public static async UniTask ShowQuestPanel(MissionDTO dto, int step, QuestPanel.NextButtonType nextButtonType, System.Action onNext = null)
        {
            var panel = UIManager.Find<QuestPanel>();
            if (panel != null) await panel.Show(dto.MissionID, step, nextButtonType);
            onNext?.Invoke();
        }
    }
}
