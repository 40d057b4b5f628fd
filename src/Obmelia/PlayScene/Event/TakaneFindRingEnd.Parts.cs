using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    public partial class TakaneFindRingEnd
    {
        // The ring is handed over: the event is done unless replayed in the gallery
        public async UniTask CompleteUnlessGallery()
        {
            // Waits one frame first. Outside the gallery, the event then leaves the activated list
            // before its completion is awaited.
            await UniTask.NextFrame();
            var events = EventManager.Instance;
            if (events == null || IsGallery()) return;
            events.RemoveActivated(eventID);
            await events.CompleteEvent(eventID);
        }
    }
}
