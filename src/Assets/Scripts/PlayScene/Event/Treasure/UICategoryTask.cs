using UnityEngine;

namespace GPM.Perspective.View.Category
{
    // A task button of the category screen, locked while a scene plays over it
    public class UICategoryTask : MonoBehaviour
    {
        public bool IsInteractive { get; private set; } = true;
        public void SetInteractive(bool interactive) => IsInteractive = interactive;
    }
}
