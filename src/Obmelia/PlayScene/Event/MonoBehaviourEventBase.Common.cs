using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    public abstract partial class MonoBehaviourEventBase
    {
        // The usual course of a cutscene event: its scenario (completing it unless shown from the gallery)
        public UniTask CommonUniTask() => PlayScenario(IsGallery());

        // The player goes to the event: its objects show
        public void Goto() => Activate();
    }
}
