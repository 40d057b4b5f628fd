using Cysharp.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene.Event
{
    public abstract class EventBase : IEvent, IInitializable<EventID>
    {
        public EventID EventID;

        public abstract UniTask Play(bool isGallery);

        public abstract bool Activate();

        public abstract bool Deactivate();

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
