using UnityEngine.Events;

namespace Obmelia.PlayScene
{
    // A pressed slot tells the book which fish to detail
    public partial class FishIllustrationSlot
    {
        public UnityEvent onPointerDown = new();

        public override void SetPointerDownState(bool isPointerDown)
        {
            base.SetPointerDownState(isPointerDown);
            if (isPointerDown) onPointerDown.Invoke();
        }
    }
}
