using Cysharp.Threading.Tasks;
using Obmelia.GameSystem;

namespace Obmelia.PlayScene.Event
{
    public partial class TakaneFindRingStart
    {
        // The event's image log is obtained
        public async UniTask ObtainImageLog()
        {
            // One frame passes before the log is added, letting the synchronous part of Play run
            // first.
            await UniTask.NextFrame();
            AppUser.Instance.ImageLogs.Add(eventID);
        }

        // The event has happened: done unless replayed in the gallery
        public async UniTask CompleteUnlessGallery()
        {
            await UniTask.NextFrame();
            var events = EventManager.Instance;
            // A gallery replay or a missing manager leaves the saved event state untouched.
            if (events == null || IsGallery()) return;
            // The event leaves the activated list before its completion is saved.
            events.RemoveActivated(eventID);
            await events.CompleteEvent(eventID);
        }
    }
}
