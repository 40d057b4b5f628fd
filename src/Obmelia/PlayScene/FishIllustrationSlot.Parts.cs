using UnityEngine.Events;

namespace Obmelia.PlayScene
{
    // A pressed slot tells the book which fish to detail; an empty slot (FishID.Unknown, which Init leaves without
    // a fish) has none to tell
    public partial class FishIllustrationSlot
    {
        public UnityEvent onPointerDown = new();

        public override void SetPointerDownState(bool isPointerDown)
        {
            base.SetPointerDownState(isPointerDown);
            // The base pointer state is updated first, even for an empty slot.
            if (isPointerDown && FishID != FishID.Unknown) onPointerDown.Invoke();
        }
    }
}
