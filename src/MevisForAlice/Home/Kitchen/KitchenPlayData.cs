using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene.Home.Kitchen
{
    // The kitchen's part of today's play data: the settings by key (0 when unset) and the home model.
    public static class KitchenPlayData
    {
        static readonly ConditionalWeakTable<GameManager.TodayData, Dictionary<string, int>> SettingsTable = new();
        static readonly ConditionalWeakTable<GameManager.TodayData, HomePlayDataModel> Models = new();

        extension(GameManager.TodayData data)
        {
            public Dictionary<string, int> Settings => SettingsTable.GetValue(data, _ => new Dictionary<string, int> { { idSet.setting.housework.kitchen.movableObject, 0 } });
            public HomePlayDataModel PlayDataModel => Models.GetValue(data, _ => new HomePlayDataModel());
        }
    }

    public class HomePlayDataModel
    {
        public readonly HomeState HomeModel = new();

        public class HomeState
        {
            public readonly IdleningState IdleningModel = new();
        }

        // What was used at home while idling: the panty ice creams put in the pan.
        public class IdleningState
        {
            public int PantyUsage;
        }
    }
}
