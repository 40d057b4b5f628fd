using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The map the event scenes stand on: the town, or Mio's home
    public static class LibMap
    {
        public const float FadeDuration = 0.5f;

        public enum MapType { Town, Mio }

        public static MapType CurrentMapType { get; private set; } = MapType.Town;

        // Switches the map (after a fade when asked); a map whose next event is already waiting keeps the current one
        public static async UniTask SwitchMap(MapType mapType, bool fade, Func<Type, object> create, Func<bool> keepCurrent = null)
        {
            if (keepCurrent != null && keepCurrent()) return;
            if (fade) await UniTask.Delay(TimeSpan.FromSeconds(FadeDuration));
            CurrentMapType = mapType;
        }
    }
}
