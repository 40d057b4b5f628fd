using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace Obmelia.GameSystem
{
    // The closing outputs of a CG event: "the end" caption, the characters and the map information it unlocks
    public static class EventFunc
    {
        public static bool EndShown;
        public static readonly HashSet<int> UnlockedCharacters = new();
        public static readonly HashSet<int> UnlockedMaps = new();

        public static async UniTask ShowEnd(CancellationToken token)
        {
            // A cancelled token ends the wait with an exception, and EndShown stays false.
            await UniTask.NextFrame(token);
            EndShown = true;
        }

        public static async UniTask UnlockCharacters(List<int> characterIds)
        {
            await UniTask.NextFrame();
            // The sets drop duplicate IDs, and nothing here ever removes an unlocked one.
            UnlockedCharacters.UnionWith(characterIds);
        }

        public static async UniTask UnlockMaps(List<int> mapIds)
        {
            await UniTask.NextFrame();
            UnlockedMaps.UnionWith(mapIds);
        }
    }
}
