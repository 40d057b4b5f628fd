using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Home.BathRoom
{
    // The bathroom's view of the game: its clock in blocks of the day, its sprites, mini-games and saving.
    public class MainGameManager : Singleton<MainGameManager>
    {
        public static readonly TimeID[] Blocks = { TimeID.AM6_12, TimeID.AM12_22, TimeID.PM15_21, TimeID.PM21_23 };

        public TimeID CurrentTime => TimeManager.Instance == null ? TimeID.AM6_12 : TimeManager.Instance.CurrentTime switch
        {
            TimeID.Morning => TimeID.AM6_12,
            TimeID.Noon or TimeID.Afternoon => TimeID.AM12_22,
            TimeID.Evening => TimeID.PM15_21,
            _ => TimeID.PM21_23,
        };

        public static Obmelia.PlayScene.MiniGameManager MiniGameManager => Obmelia.PlayScene.MiniGameManager.Instance;
        public static GameSaver SaveManager { get; } = new();
        public static SpriteTable SpriteManager { get; } = new();

        public class GameSaver
        {
            // Saves into the slot the game was loaded from (or last saved to).
            public bool Save() => GameManager.Instance.SaveGame();
        }

        public class SpriteTable
        {
            // The owner's sprites named "<owner>/<key>_<block>", one per block of the day.
            public IEnumerable<KeyValuePair<TimeID, Sprite>> GetSprite(Object owner, string key)
            {
                foreach (var block in Blocks) yield return new(block, Resources.Load<Sprite>($"{owner.name}/{key}_{block}"));
            }
        }
    }
}
