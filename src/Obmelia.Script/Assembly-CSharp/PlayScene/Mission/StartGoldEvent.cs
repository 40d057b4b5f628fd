using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    // The store lends the gold: when its event has played the mission goes on
    public class StartGoldEvent : MissionDialogueEvent
    {
        public StartGoldEvent(EventID eventID) : base(eventID) { }

        public override async UniTask Execute(DialogueManager manager)
        {
            await base.Execute(manager);
            runws<StartGoldEvent>.Raise();
        }
    }
}
