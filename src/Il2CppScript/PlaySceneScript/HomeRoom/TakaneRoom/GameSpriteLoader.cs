using UnityEngine;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public static class GameSpriteLoader
    {
        // The room's sprites are let go while an event covers it.
        public static void UnloadHomeTakaneRoom() => Resources.UnloadUnusedAssets();
    }
}
