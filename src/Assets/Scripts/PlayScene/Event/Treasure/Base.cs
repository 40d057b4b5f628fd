using UnityEngine;

namespace GPM.Perspective.View.Category
{
    // A view of the category screen that a scene playing over it locks
    public class Base : MonoBehaviour
    {
        public bool IsInteractive { get; private set; } = true;
        public void SetInteractive(bool interactive) => IsInteractive = interactive;
    }
}
