using Cysharp.Threading.Tasks;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Event
{
    // Whether the screen takes the player's touches (off while an event runs)
    public static class ScreenRaycast
    {
        public static bool IsEnabled { get; private set; } = true;

        public static UniTask Set(bool enabled)
        {
            IsEnabled = enabled;
            if (EventSystem.current != null) EventSystem.current.enabled = enabled;
            return UniTask.CompletedTask;
        }
    }
}
