/*
 * Gives the skill tree and fishing screens static views onto the save data. UserData reaches the
 * live skill entries and the gold amount, and CurrentSaveData leads through nested views to the
 * current time of day. OnGoldChanged reports each gold write with its before and after amounts.
 */
using System;
using System.Collections.Generic;
using Obmelia.PlayScene.Content.Fishing;

namespace Obmelia.PlayScene
{
    // Save-data access of the skill tree and the fishing log.
    public class GameDataManager
    {
        public static GameDataManager Instance { get; } = new();

        public static readonly UserDataView UserData = new();
        public static readonly SaveDataView CurrentSaveData = new();

        public static event Action<CostAmountModifyData> OnGoldChanged;

        // every fish seen or caught
        public readonly List<FishLog> FisingData = new();

        public class UserDataView
        {
            // live skill entries of the save data
            public Dictionary<SkillID, SkillDTO> Skills => DataRepositoryManager.Instance._skillRepository.data;

            public int Gold
            {
                // With no gold entry the getter reads 0, while the setter needs the entry to
                // exist.
                get => DataRepositoryManager.Instance.GetCostData(CostID.Gold)?.Amount ?? 0;
                set
                {
                    var dto = DataRepositoryManager.Instance.GetCostData(CostID.Gold);
                    var before = dto.Amount;
                    // Gold is clamped at zero: a value of 120 set to -30 stores 0 and reports
                    // (120, 0). Writing the same amount still raises the event.
                    dto.Amount = Math.Max(0, value);
                    DataRepositoryManager.Instance.UpdateCostData(dto);
                    OnGoldChanged?.Invoke(new CostAmountModifyData(before, dto.Amount));
                }
            }
        }

        public class SaveDataView
        {
            public readonly EasyAccessData EasyAccess = new();
        }

        public class EasyAccessData
        {
            public readonly FishingConfigData FishingConfig = new();
        }

        public class FishingConfigData
        {
            public TimeID time => GameData.Instance.TimeID;
        }
    }
}
