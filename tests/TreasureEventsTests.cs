using GPM.Perspective.View.Category;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Xunit;

namespace Obmelia.Tests
{
    // The first treasure nights: the kitchen one when the player goes to bed in the kitchen, the beach one (Khaenri's
    // bottle with the map) when the player sleeps at the beach after four nights slept
    public class TreasureEventsTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static EventManager Events => EventManager.Instance;

        // Next until the night, then to bed; the night's events play out before the morning
        static void Sleep(Host.Game game) => StoryEventTests.Sleep(game);

        /// <summary>
        /// Spots without a home mini map pass RoomID.None, which skips the room click. The wait of
        /// 4 lets the spot finish loading before any room is clicked.
        /// </summary>
        static void Go(Host.Game game, string spot, RoomID room = RoomID.None)
        {
            game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}", "wait 4");
            if (room != RoomID.None) game.Run($"click Main/Spots/Home/MiniMap/{room}", "wait 1");
        }

        [Fact]
        public void KitchenNight_PlaysWhenThePlayerSleepsInTheKitchen()
        {
            var game = TestHost.StartPlay();
            Go(game, "Home", RoomID.Kitchen);
            // The kitchen has to be the current scroll when the player goes to bed, or the kitchen
            // night is not the one that plays.
            Assert.Equal(Env.Category.CategoryID.Kitchen, Scroll.GetCurrentScrollId());

            Sleep(game);

            Assert.Equal(EventState.Complete, Events.GetState(EventID.TreasureEvent01_1));
            // Once the event is over, its kitchen object is hidden again.
            Assert.False(((TreasureEvent01_1)Events._concreteEvents[EventID.TreasureEvent01_1])._eventKitchen.activeSelf);
            Assert.Equal("TreasureKitchen", BGMManager.Instance.ReservedBGMName);
            // After the night, raycasts, player input and normal mode are all back with the
            // player.
            Assert.True(ScreenRaycast.IsEnabled);
            Assert.True(Env.Game.PlayerInput.IsInteractive);
            Assert.False(Events.IsEventMode);
        }

        [Fact]
        public void KitchenNight_WaitsWhileThePlayerSleepsElsewhere()
        {
            var game = TestHost.StartPlay();
            Go(game, "Home", RoomID.BathRoom);
            Sleep(game);
            Assert.NotEqual(EventState.Complete, Events.GetState(EventID.TreasureEvent01_1));
        }

        [Fact]
        public void BeachNight_PlaysAtTheBeachOnlyAfterTheFourthNight()
        {
            var game = TestHost.StartPlay();
            Go(game, "Beach");
            // four nights slept are not enough; the fifth night's sleep is
            for (int night = 1; night <= 4; night++) Sleep(game);
            Assert.NotEqual(EventState.Complete, Events.GetState(EventID.TreasureEvent01_2));
            // The player is still at the beach, so the event waiting here is down to the count of
            // nights and not to the place.
            Assert.Equal(Env.Category.CategoryID.Beach, Scroll.GetCurrentScrollId());

            Sleep(game);

            Assert.Equal(EventState.Complete, Events.GetState(EventID.TreasureEvent01_2));
            // Completing the beach night also opens the treasure map, writes its clear log and
            // enables its scenario scenes.
            Assert.True(StoryManager.Instance.Store.GetValue<bool>(nameof(DataControllMemory.DataControllMemoryID.IsOpenTresureMap)));
            Assert.True(Obmelia.PlayScene.SaveData.EventData.HasFlag("ClearLog_TreasureEvent01_2"));
            Assert.Contains(ScenarioManager.Instance.Engine.DataManager.SettingDataManager.Scenes.List, g => g.Category == "TreasureEvent01_2" && g.Enabled);
            Assert.False(((TreasureEvent01_2)Events._concreteEvents[EventID.TreasureEvent01_2])._eventBeach.activeSelf);
            // No layer is left open over the scene.
            Assert.Equal(Env.LayerCore.LayerCoreID.None, Env.Game.LayerCore.Current);
            Assert.True(ScreenRaycast.IsEnabled);
        }
    }
}
