using System;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // The food waste on the living room floor: one more for each time of day since the floor was last cleaned
    // (LivingRoomDirtyFloor cleared); the cleaning time is kept as the living room's Clean state.
    public class FoodWasteManager
    {
        static readonly FoodWasteManager _instance = new();
        public MiniGameManager _manager;

        public static FoodWasteManager GetInstance()
        {
            // A new MiniGameManager (for example one from a new scene) gets one subscription. A
            // manager already seen is not subscribed twice.
            var manager = MiniGameManager.Instance;
            if (manager != null && manager != _instance._manager)
            {
                _instance._manager = manager;
                manager.OnMiniGameClear.Subscribe(new Observer<MiniGameID>
                    { _name = nameof(FoodWasteManager), _action = id => { if (id == MiniGameID.LivingRoomDirtyFloor) _instance.CleanedAt = TimeSlot; } });
            }
            return _instance;
        }

        // Times of day played so far (day 1 morning = 1)
        public static int TimeSlot => TimeManager.Instance == null ? 0 : (TimeManager.Instance.CurrentDay - 1) * 5 + (int)TimeManager.CurrentTimeID;

        public int CleanedAt
        {
            // Reads as 0 while there is no SpotManager. Setting the value does nothing then.
            get => SpotManager.Instance != null ? SpotManager.Instance.GetSpotSectorState(SpotID.Home, (int)RoomID.LivingRoom, (int)SectorStateID.Clean) : 0;
            set => SpotManager.Instance?.SetSpotSectorState(SpotID.Home, (int)RoomID.LivingRoom, (int)SectorStateID.Clean, value);
        }

        /// <summary>
        /// Example: day 2 at time ID 3 is slot (2-1)*5+3 = 8. If the floor was cleaned at slot 5,
        /// there are 3 pieces of waste. The floor of 0 covers a CleanedAt above TimeSlot, such as
        /// while TimeManager is missing.
        /// </summary>
        public int FoodWasteSum => Math.Max(0, TimeSlot - CleanedAt);
    }
}
