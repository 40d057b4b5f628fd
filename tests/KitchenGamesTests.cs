/*
 * Plays the home kitchen's, the hotel kitchen's and the toilet's mini-games through the test host
 * and checks each game's own state and the room objects that change when it is passed.
 * EnterKitchen moves from the town map to Home and then into its kitchen. Game<T> casts the
 * mini-game stored under an id, so tests can read its sorted and unsorted things or its gauge
 * values. Selection popups are answered with their Yes, No or Dim elements, and long waits let
 * each game's ending play out before IsPassing is checked.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.MiniGame.SetPoolEnvironment;
using Xunit;
using Fridge = Obmelia.PlayScene.MiniGame.SortRefrigerator;
using HotelFridge = Obmelia.PlayScene.MiniGame.SortHotelRefrigerator;

namespace Obmelia.Tests
{
    // The kitchen's refrigerator, sink and bug floor start their mini-games; the fridge and pool tutorial games.
    public class KitchenGamesTests
    {
        const string Games = "Main/Canvas/MiniGames";
        const string Kitchen = "Main/Spots/Home/Kitchen";
        const string Yes = "Main/Canvas/CommonUI/Popups/SelectionPopup/Content/Buttons/Yes";

        static Host.Game EnterKitchen()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", "click Main/Spots/Home/MiniMap/Kitchen", "wait 1");
            return game;
        }

        /// <summary>
        /// Require finds the object by path; activeInHierarchy is false when it or any parent is
        /// inactive.
        /// </summary>
        static bool Active(string path) => Host.Game.Require(path).activeInHierarchy;

        static MiniGameID Playing => MiniGameManager.Instance._playingMiniGame;

        /// <summary>
        /// Casts the stored mini-game to the type the test reads; a wrong T throws
        /// InvalidCastException.
        /// </summary>
        static T Game<T>(MiniGameID id) => (T)MiniGameManager.Instance._miniGames[id];

        [Fact]
        public void Refrigerator_ChoicePlaysSortRefrigerator_WrongKindSwapsBack_SortedFridgeIsClosed()
        {
            var game = EnterKitchen();
            Assert.True(Active($"{Kitchen}/Refrigerator/OpenedRefrigerator"));
            // The opened refrigerator asks through the selection popup, and Yes starts the sort
            // game.
            game.Run($"click {Kitchen}/Refrigerator/OpenedRefrigerator", "wait 1", $"click {Yes}", "wait 2");
            Assert.Equal(MiniGameID.MsRefrigerator, Playing);

            const string shelf = Games + "/SortRefrigerator/Content/Shelf";
            var fridge = Game<Fridge.SortRefrigerator>(MiniGameID.MsRefrigerator);
            // Thing1 is a drink, Thing2 meat: a wrong kind goes back, nothing is sorted
            game.Run($"click {shelf}/Thing1", $"click {shelf}/Thing2", "wait 2");
            // The wrong pair leaves nothing sorted and all six things still to sort.
            Assert.Empty(fridge._sortedThings);
            Assert.Equal(6, fridge._needToSortThings.Count);

            // The hint button shows its text, checked on screen below.
            game.Run($"click {Games}/SortRefrigerator/Content/Hint");
            Assert.Contains("같은 종류끼리", Host.Game.Look());
            // Pairs Thing1 with Thing4, Thing2 with Thing5 and Thing3 with Thing6, so things i and
            // i+3 are of the same kind.
            for (int i = 1; i <= 3; i++) game.Run($"click {shelf}/Thing{i}", $"click {shelf}/Thing{i + 3}");
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.MsRefrigerator));
            // Passing swaps the opened refrigerator for the normal one.
            Assert.True(Active($"{Kitchen}/Refrigerator/NormalRefrigerator"));
            Assert.False(Active($"{Kitchen}/Refrigerator/OpenedRefrigerator"));
        }

        [Fact]
        public void Sink_ClickPlaysWashingDish_CleanSinkShowsAfterwards()
        {
            var game = EnterKitchen();
            Assert.True(Active($"{Kitchen}/Sink/DirtySink"));
            Assert.False(Active($"{Kitchen}/Sink/NormalSink"));
            game.Run($"click {Kitchen}/Sink/DirtySink", "wait 2");
            Assert.Equal(MiniGameID.MsDishWashing, Playing);

            // the tap runs a second, then is closed once the basin is nearly drained
            game.Run($"click {Games}/WashingDish/Content/SinkHandle", "wait 0.5", $"click {Games}/WashingDish/Content/SinkHandle", "wait 8");

            // Passing swaps the dirty sink for the normal one.
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.MsDishWashing));
            Assert.True(Active($"{Kitchen}/Sink/NormalSink"));
            Assert.False(Active($"{Kitchen}/Sink/DirtySink"));
        }

        [Fact]
        public void BugFloor_ChoicePlaysExterminationBug_FloorIsCleanAfterwards()
        {
            var game = EnterKitchen();
            // No declines the popup, so nothing plays.
            game.Run($"click {Kitchen}/BugFloor", "wait 1", "click Main/Canvas/CommonUI/Popups/SelectionPopup/Content/Buttons/No", "wait 2");
            Assert.Equal(MiniGameID.None, Playing);
            // a tap on the dim is the cancel: the popup closes and nothing is played
            game.Run($"click {Kitchen}/BugFloor", "wait 1", "click Main/Canvas/CommonUI/Popups/SelectionPopup/Dim", "wait 1");
            Assert.False(Active("Main/Canvas/CommonUI/Popups/SelectionPopup"));
            Assert.Equal(MiniGameID.None, Playing);

            // Only Yes starts the bug game.
            game.Run($"click {Kitchen}/BugFloor", "wait 1", $"click {Yes}", "wait 2");
            Assert.Equal(MiniGameID.Spider, Playing);
            for (int i = 1; i <= 3; i++) game.Run($"click {Games}/ExterminationBug/Content/Bug{i}");
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.Spider));
            // The bug floor object is turned off once the game is cleared.
            Assert.False(Active($"{Kitchen}/BugFloor"));
        }

        // (the hotel kitchen's refrigerator and the toilet's pool machine start these two; their clears are tested with those rooms)
        [Fact]
        public void SortHotelRefrigerator_WrongKindGoesBack_OnePairSortedIsNotYetAClear()
        {
            var game = TestHost.StartPlay();
            // Rides the hotel elevator to the Kitchen floor and clicks its opened refrigerator,
            // which starts the Alcohol mini-game.
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Hotel", "wait 1", "click Main/Spots/Hotel/Lobby/ElevatorDoor", "wait 2",
                "click Main/Canvas/HotelElevator/Content/Kitchen", "wait 3", "click Main/Spots/Hotel/Kitchen/Refrigerator/Opened", "wait 2");
            Assert.Equal(MiniGameID.Alcohol, Playing);
            const string shelf = Games + "/SortHotelRefrigerator/Content/Shelf";
            var fridge = Game<HotelFridge.SortHotelRefrigerator>(MiniGameID.Alcohol);
            // Remembers where thing 1 sits before the wrong drag, so its return there can be
            // checked.
            var beer = fridge._needToSortThings[1].RectTransform.anchoredPosition;
            // Drink1 onto Drink2 is a wrong kind: nothing is sorted and thing 1 is back at its
            // position.
            game.Run($"drag {shelf}/Drink1 {shelf}/Drink2", "wait 2");
            Assert.Empty(fridge._sortedThings);
            Assert.Equal(beer, fridge._needToSortThings[1].RectTransform.anchoredPosition);

            // Drink1 onto Drink4 sorts a pair, recorded under key 1, yet the game keeps playing.
            game.Run($"drag {shelf}/Drink1 {shelf}/Drink4", "wait 2");
            Assert.True(fridge._sortedThings.ContainsKey(1));
            Assert.Equal(MiniGameID.Alcohol, Playing);
        }

        [Fact]
        public void SetPoolEnvironment_GaugeStopsAtZero_AReachedValueLocksItsButtons_RepeatedClicksClearItInTime()
        {
            var game = TestHost.StartPlay();
            // Goes home, into the toilet, clicks the pool machine and closes its dialogue, which
            // starts the game.
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", "click Main/Spots/Home/MiniMap/Toilet", "wait 3",
                "click Main/Spots/Home/Toilet/PoolMachine", "wait 1", "click Main/Canvas/CommonUI/DialogueUI", "wait 2");
            Assert.Equal(MiniGameID.SetPoolEnvironment, Playing);
            var pool = Game<SetPoolEnvironment>(MiniGameID.SetPoolEnvironment);
            const string gauge = Games + "/SetPoolEnvironment/Content/Temperature";
            // Minus at the start keeps Temperature at 0 rather than going below.
            game.Run($"click {gauge}/Minus");
            Assert.Equal(0, pool.ProfitEnvironmentValues[PoolEnvironmentID.Temperature]);

            // The target is read from the gauge's profit text; the Plus command takes a click
            // count, here one more than needed.
            var wanted = int.Parse(pool._profitEnvironmentValueTexts[PoolEnvironmentID.Temperature].text);
            game.Run($"click {gauge}/Plus {wanted + 1}");
            // The extra click is ignored: the value stops at the target and the Plus button is no
            // longer interactable.
            Assert.Equal(wanted, pool.ProfitEnvironmentValues[PoolEnvironmentID.Temperature]);
            Assert.False(pool._poolEnvironmentItems[PoolEnvironmentID.Temperature]._increaseButton.interactable);
            Assert.Equal(MiniGameID.SetPoolEnvironment, Playing);

            // the other gauges, pressed quickly, reach their values within the game's clock: the machine gives a coin
            foreach (var id in new[] { PoolEnvironmentID.PH, PoolEnvironmentID.Chlorine })
                game.Run($"click {Games}/SetPoolEnvironment/Content/{id}/Plus {pool._profitEnvironmentValueTexts[id].text}");
            // After a 3 s wait the coin notice is on screen and the pool game is no longer the one
            // playing.
            Assert.Contains("プールマシンからコインが出てきた！", game.Run("wait 3", "look"));
            Assert.NotEqual(MiniGameID.SetPoolEnvironment, Playing);
        }
    }
}
