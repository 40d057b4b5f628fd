using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    // A mission's event that tells the mission's channel once it has played
    public abstract class MissionDialogueEvent
    {
        public readonly EventID EventID;
        protected MissionDialogueEvent(EventID eventID) => EventID = eventID;

        public virtual async UniTask Execute(DialogueManager manager) => await manager.Play(EventID);
    }
}
