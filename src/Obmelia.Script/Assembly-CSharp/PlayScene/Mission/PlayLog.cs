using System;
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene
{
    // The player's record as missions and shops read it: cleared missions, favor, caught fish, the boss game and the DLC.
    public static class PlayLog
    {
        public class FavorData
        {
            public int GetFavor(CharacterID characterID) => DataRepositoryManager.Instance.GetCharacterData(characterID)?.Affection ?? 0;
        }

        public class BossData
        {
            public MiniGameID _miniGameID;
        }

        public static FavorData SubscribedData { get; } = new();

        // The boss mini-game of the current story step, once set.
        public static BossData _BossData;
        public static bool _HasBossData => _BossData != null;

        // No DLC is owned in this build (the purchase check stays in force).
        public static bool _HasDLCData => false;

        public static IReadOnlyDictionary<FishID, int> FishData =>
            DataRepositoryManager.Instance.GetFishingDatas().ToDictionary(pair => pair.Key, pair => pair.Value.CatchAmount);

        public static bool MissionClear(MissionID missionID) => MissionManager.Instance.HasFinished(missionID);

        public static void RemoveFish(FishID fishID, int amount)
        {
            var data = DataRepositoryManager.Instance.GetFishingData(fishID);
            if (data == null) return;
            data.CatchAmount = Math.Max(0, data.CatchAmount - amount);
            DataRepositoryManager.Instance.UpdateFishingData(data);
        }

        public static void RemoveItem(ItemID itemID, int amount) => ItemManager.Instance.DecreaseIHave(itemID, amount);
    }
}
