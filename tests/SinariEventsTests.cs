using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // The wishes at the shrine: Mio's (her favour at its height) raises her favour, the player's (vitality below half) restores vitality
    public class SinariEventsTests
    {
        static EventManager Events => EventManager.Instance;

        static void EnterShrine(Host.Game game)
        {
            foreach (var spot in new[] { SpotID.Home, SpotID.Shrine })
            {
                if (MapUIManager.Instance._spotMarkers.ContainsKey(spot)) game.Run("click Main/Canvas/MapButton", $"click Main/Canvas/MapUI/{spot}");
                else SpotManager.Instance._onSpotEnter.OnNext(spot);
                game.Run("wait 1");
            }
            for (int i = 0; i < 20 && ScenarioManager.Instance.IsPlaying; i++) game.Run("key Return", "wait 0.5");
            game.Run("wait 6");
        }

        static void SetFavor(CharacterID id, int favor)
        {
            var data = DataRepositoryManager.Instance.GetCharacterData(id);
            data.Affection = favor;
            DataRepositoryManager.Instance.UpdateCharacterData(data);
        }

        [Fact]
        public void MioWish_AtTheShrine_NeedsHerFavour_AndRaisesIt()
        {
            var game = TestHost.StartPlay();
            SetFavor(CharacterID.Mio, 50);
            EnterShrine(game);
            Assert.Equal(EventState.None, Events.GetState(EventID.Mio_Wish));

            SetFavor(CharacterID.Mio, 100);
            EnterShrine(game);

            Assert.Equal(EventState.Complete, Events.GetState(EventID.Mio_Wish));
            Assert.Equal(103, DataRepositoryManager.Instance.GetCharacterData(CharacterID.Mio).Affection);
        }

        [Fact]
        public void PlayerWish_AtTheShrine_WhenTired_RestoresVitality()
        {
            var game = TestHost.StartPlay();
            var costs = CostManager.Instance;
            costs.SetCost(CostID.Vitality, costs.GetMaxAmount(CostID.Vitality));
            EnterShrine(game);
            Assert.Equal(EventState.None, Events.GetState(EventID.playerwish));

            costs.SetCost(CostID.Vitality, 10);
            EnterShrine(game);

            Assert.Equal(EventState.Complete, Events.GetState(EventID.playerwish));
            Assert.Equal(10 + Obmelia.PlayScene.Event.Player_Wish.IncreaseVitality, costs.GetHaveAmount(CostID.Vitality));
        }
    }
}
