using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // The wishes at the shrine: Mio's raises her favour, the player's restores vitality; their own conditions (favour level
    // below 8, vitality level below 6: levels nothing raises yet) let them play at the first visit
    public class SinariEventsTests
    {
        static EventManager Events => EventManager.Instance;

        static void EnterShrine(Host.Game game)
        {
            foreach (var spot in new[] { SpotID.Home, SpotID.Shrine }) game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}", "wait 1");
            // both wishes play in turn: each one's scenes are read, then its effect plays out
            for (int wish = 0; wish < 2; wish++)
            {
                // At most 20 Return presses, stopping as soon as no scenario plays, so a scene
                // that never ends cannot hang the test.
                for (int i = 0; i < 20 && ScenarioManager.Instance.IsPlaying; i++) game.Run("key Return", "wait 0.5");
                // Six seconds for the wish's effect to play out before the next wish starts.
                game.Run("wait 6");
            }
        }

        [Fact]
        public void Wishes_PlayAtTheFirstShrineVisit_RaisingMiosFavourAndThePlayersVitality_Once()
        {
            var game = TestHost.StartPlay();
            var costs = CostManager.Instance;
            costs.SetCost(CostID.Vitality, 10);   // a tired player (vitality is spent by the day's work), so the wish's rise shows
            int favor = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Mio).Affection;
            EnterShrine(game);

            Assert.Equal(EventState.Complete, Events.GetState(EventID.Mio_Wish));
            Assert.DoesNotContain(TestHost.Warnings, w => w.Contains("no object for character")); // Mio stands in her wish's scene
            Assert.Equal(EventState.Complete, Events.GetState(EventID.playerwish));
            Assert.Equal(favor + Obmelia.PlayScene.Event.Mio_Wish.IncreaseFavor, DataRepositoryManager.Instance.GetCharacterData(CharacterID.Mio).Affection);
            Assert.Equal(10 + Obmelia.PlayScene.Event.Player_Wish.IncreaseVitality, costs.GetHaveAmount(CostID.Vitality));

            // A second visit plays neither wish again, so vitality keeps its value from the first
            // visit.
            EnterShrine(game);
            Assert.Equal(10 + Obmelia.PlayScene.Event.Player_Wish.IncreaseVitality, costs.GetHaveAmount(CostID.Vitality));
        }
    }
}
