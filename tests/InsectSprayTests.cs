using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Ride;
using Sinari.UI;
using Xunit;

namespace Obmelia.Tests
{
    // Asami's insect-spray story: she waits on the beach in swimwear; it ends once the park game's four marks are set
    public class InsectSprayTests
    {
        const EventID Id = EventID.StartInsectSprayGet;

        static EventManager Events => EventManager.Instance;
        static Sinari.UI.PlayerData Data => BasicData.PlayerDataActive;
        static StartInsectSprayGet Event => (StartInsectSprayGet)Events._events[Id];
        static EventCharacter Figure => Event._character.GetChild(0).GetComponent<EventCharacter>();

        [Fact]
        public void Story_PlacesAsamiOnTheBeach_AndEndsAfterTheParkGame()
        {
            var game = TestHost.StartPlay();
            Events.ActivateEvent(Id);
            bool played = false;
            UniTask.Void(async () => { await Events.PlayEvent(Id); played = true; });
            game.Run("wait 1");
            for (int i = 0; i < 30 && ScenarioManager.Instance.IsPlaying; i++) game.Run("key Return", "wait 0.5");

            var ev = Event;
            Assert.True(ev._eventBeach.activeSelf && ev._eventBeach.transform.GetChild(0).gameObject.activeSelf);
            Assert.False(ev._eventBeach.transform.GetChild(1).gameObject.activeSelf);
            Assert.Equal(ev.Map.transform, ev._mister.transform.parent);
            Assert.True(ev._timelyRefreshes[0].activeSelf);
            Assert.Equal(("SwimwearUp2", SpotID.Beach, 0, true), (Figure.Clothing, Figure.MetaData.Area, Figure.MetaData.Sector, Figure.MetaData.IsStopped));
            var asamiPos = ev.Map.GetComponent<CharacterDefaultPosOrder>().InitPeopleDefaultPos[0][0];
            Assert.Equal(ev.TargetSpot[2], asamiPos.RewriteTargetSpot);
            Assert.Empty(ev.Map.GetComponent<CharacterDefaultPosOrder>().GetPeopleDefaultPos(0));
            Assert.Equal(EventState.Complete, Events.GetState(Id));
            game.Run("wait 2");
            Assert.False(played);

            var park = RidePark.Instance;
            park.RideMainUIState = RidePark.RideMainUIUseState.Game;
            for (int i = 0x15; i <= 0x18; i++) park.Trump.VolatileParam[i] = true;
            game.Run("wait 1");
            Assert.True(played);
            park.RideMainUIState = RidePark.RideMainUIUseState.Map;
        }

        [Fact]
        public void Setup_CopiesTheActionTable_AsamiIdlesAtHome_BusySpotsLetEventsIn()
        {
            TestHost.StartPlay();
            var table = Data.AsamiActionHandle.LocationDataArray;
            int home = BasicData.SpotToIDLoad(1, (int)SpotID.Home), canal = BasicData.SpotToIDLoad(1, (int)SpotID.Canal);
            table[home].ActionState = table[canal].ActionState = SinariEnums.ActionState.Busy;
            Data.OwnGlobal.AcceptBusyEvent = false;
            Data.Charcter._flags.Add(7);
            try
            {
                Events.ActivateEvent(Id);
                var states = Figure.GetComponent<LocationData>().Self.ActionStateArray;
                Assert.Equal(SinariEnums.ActionState.Idling, states[home]);
                Assert.Equal(SinariEnums.ActionState.Busy, states[canal]);
                Assert.True(Data.OwnGlobal.AcceptBusyEvent);
                Assert.True(Figure.IsCoordinateChanged("ChainMan"));
            }
            finally
            {
                table[home].ActionState = table[canal].ActionState = SinariEnums.ActionState.Idling;
                Data.Charcter._flags.Remove(7);
            }
        }
    }
}
