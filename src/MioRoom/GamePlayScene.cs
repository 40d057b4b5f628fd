/*
 * A tree of singleton objects through which scripts reach localized names and a scene move.
 * Lang.Main.MioHome leads to the room's name, which is read from the localize table on every
 * access, and to actor objects built fresh on each call. SceneChanger asks the spot manager to
 * enter the lighthouse spot.
 */
using Cysharp.Threading.Tasks;
using Obmelia;
using Obmelia.PlayScene;

namespace MPack
{
    // The play scene as the MPack-style scripts reach it: its texts (from the localize table) and its scene changes (spot moves)
    public class GamePlayScene
    {
        public static GamePlayScene Instance { get; } = new();

        public Language Lang { get; } = new();
        public Changer SceneChanger { get; } = new();

        public class Language
        {
            public MainTexts Main { get; } = new();
        }

        public class MainTexts
        {
            public MioHomeTexts MioHome { get; } = new();
        }

        public class MioHomeTexts
        {
            public RoomTexts MioRoom { get; } = new("MIOHOME_MIOROOM");
            public ActorTexts Actors { get; } = new();
        }

        public class RoomTexts
        {
            public readonly string Key;
            public RoomTexts(string key) => Key = key;
            public string Name => LocalizeManager.LocalizeText(Key);
        }

        public class ActorTexts
        {
            public ActorData GetActor(NpcID npcID, int index) => new(npcID, index);
        }

        public class Changer
        {
            public UniTask ChangeToLightHouse()
            {
                // With no SpotManager instance nothing happens, and the call still returns a
                // finished task without waiting for the move.
                SpotManager.Instance?.Enter(SpotID.LightHouse);
                return UniTask.CompletedTask;
            }
        }
    }
}
