/*
 * Supplies default event behaviour that forwards Play, Activate and Deactivate to EventPlayer
 * keyed by EventID, so Init must set the ID first; Complete reports true at once, and CanSet
 * defaults to true.
 */
using Cysharp.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene.Event
{
    public abstract partial class EventBase : IEvent, IInitializable<EventID>
    {
        public EventID EventID;

        public virtual UniTask Play(bool isGallery) => EventPlayer.PlayScenario(EventID, isGallery, GalleryName);

        public virtual bool Activate() => EventPlayer.Activate(EventID);

        public virtual bool Deactivate() => EventPlayer.Deactivate(EventID);

        public virtual string GalleryName => EventID.Name();

        public virtual bool CanSet => true;

        public void Init(EventID eventID)
        {
            EventID = eventID;
        }

        public virtual async UniTask<bool> Complete()
        {
            return true;
        }
    }
}
