using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Xunit;

namespace Obmelia.Tests
{
    // The events led by highlights: meeting Yoshiko on day 21, her ring on day 22, Takane's morning yoga at the shrine;
    // each ends with its wait-complete button, shown on its stage once the event's scenes are up
    public class YoshikoStoriesTests
    {
        const string Dialogue = "click Main/Canvas/CommonUI/DialogueUI";
        const string Marker = "Main/Canvas/MapUI/EventSpot";

        static EventManager Events => EventManager.Instance;

        static Host.Game Start(int day)
        {
            var game = TestHost.StartPlay();
            TimeManager.Instance.CurrentDay = day;
            return game;
        }

        // By the town map; a spot the town does not hold yet only announces the entry; the events the entry plays (the
        // shrine's wishes) are read through
        static void Enter(Host.Game game, SpotID spot)
        {
            if (MapUIManager.Instance._spotMarkers.ContainsKey(spot)) game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}");
            else SpotManager.Instance._onSpotEnter.OnNext(spot);
            game.Run("wait 2");
            game.ReadEvents();
        }

        static void ToShrine(Host.Game game) => Enter(game, SpotID.Shrine);

        // the event's wait-complete button, on its stage
        static string Complete(EventID id) => $"click {Host.Game.PathOf(Events._events[id]._waitCompleteButton)}";

        // The town map shows the event spot; a click on it starts the event's lines
        static void ClickEventSpot(Host.Game game) => game.Run(TestHost.TownMap, "wait 0.5", $"click {Marker}", "wait 1");

        static void Read(Host.Game game, int lines)
        {
            for (int i = 0; i < lines; i++) game.Run(Dialogue, "wait 0.5");
            game.Run("wait 2");
        }

        static void SetFavor(CharacterID id, int favor)
        {
            var data = DataRepositoryManager.Instance.GetCharacterData(id);
            data.Affection = favor;
            DataRepositoryManager.Instance.UpdateCharacterData(data);
        }

        // The first shrine visit: Yoshiko is seen from afar; the wishes that play there are read
        static void VisitShrine(Host.Game game)
        {
            ToShrine(game);
            game.ReadScenario(6);
            while (Host.Game.Look().Contains("DialogueUI/Panel/Line/Text")) game.Run(Dialogue, "wait 0.5");
            Enter(game, SpotID.Home);
        }

        static void SleepUntil(Host.Game game, int day)
        {
            for (int i = 0; i < 30 && TimeManager.Instance.CurrentDay < day; i++) StoryEventTests.Sleep(game);
        }

        [Fact]
        public void FirstMeetYoshiko_OnDay21AfterAShrineVisitPlaysFromTheEventSpot_TheRingNeverComes()
        {
            var game = TestHost.StartPlay();
            VisitShrine(game);
            SleepUntil(game, 20);
            ToShrine(game);
            Assert.False(Events.IsActivated(EventID.FirstMeetYoshiko));
            SleepUntil(game, 21);
            ToShrine(game);
            Assert.True(Events.IsActivated(EventID.FirstMeetYoshiko));
            var complete = Events._events[EventID.FirstMeetYoshiko]._waitCompleteButton;
            Assert.False(complete.activeInHierarchy);

            ClickEventSpot(game);
            Assert.True(Host.Game.Require($"{Marker}/Highlight").activeSelf);
            Assert.Contains(LocalizeManager.LocalizeText("Obmelia-2615"), Host.Game.Look());
            Read(game, 6);
            game.Run("wait 4");
            // the meeting's scenes load: the farm at night, Yoshiko there; the event waits for the player on its stage
            Assert.True(complete.activeInHierarchy);
            Assert.Equal(SpotID.Farm, GameCache.Instance.CharacterSpotData[CharacterID.Yoshiko].BackupSpotID);
            Assert.Equal(TimeID.Night, TimeManager.Instance.CurrentTime);

            game.Run(Complete(EventID.FirstMeetYoshiko), "wait 1");
            Assert.Equal(EventState.Complete, Events.GetState(EventID.FirstMeetYoshiko));
            Assert.False(Events.IsActivated(EventID.FirstMeetYoshiko));

            // her ring also waits for Takane showing the field (TakaneShowField), an event the code never holds
            SleepUntil(game, 22);
            ToShrine(game);
            Assert.False(Events.IsActivated(EventID.YoshikoGiveRing));
        }

        [Fact]
        public void YoshikoGiveRing_OnDay22AfterTheMeetingGivesTheRingAndTimeGoesOn()
        {
            var game = Start(22);
            EventManager.SaveState(EventID.FirstMeetYoshiko, EventState.Complete);
            EventManager.SaveState(EventID.TakaneShowField, EventState.Complete);
            ToShrine(game);
            Assert.True(Events.IsActivated(EventID.YoshikoGiveRing));

            ClickEventSpot(game);
            Assert.Contains(LocalizeManager.LocalizeText("Obmelia-2781"), Host.Game.Look());
            Read(game, 6);
            game.Run("wait 4");

            Assert.Equal(TimeID.Evening, TimeManager.Instance.CurrentTime);
            game.Run(Complete(EventID.YoshikoGiveRing), "wait 1");
            Assert.Equal(EventState.Complete, Events.GetState(EventID.YoshikoGiveRing));
        }

        [Fact]
        public void StoryTakaneYoga_InTheMorningAtTheShrineWithFavour30PlaysAndSendsTakaneHome()
        {
            var game = TestHost.StartPlay();
            VisitShrine(game);
            StoryEventTests.Sleep(game);
            SetFavor(CharacterID.Takane, 30);
            ToShrine(game);
            Assert.True(Events.IsActivated(EventID.StoryTakaneYoga));

            ClickEventSpot(game);
            Read(game, 4);
            Assert.Contains("Yuki-32", Host.Game.Look());
            Read(game, 4);
            Assert.Contains(LocalizeManager.LocalizeText("DB/Obmelia-487"), Host.Game.Look());
            Read(game, 13);
            game.Run("wait 4");

            game.Run(Complete(EventID.StoryTakaneYoga), "wait 1");
            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryTakaneYoga));
            Assert.Equal(SpotID.LivingRoom_Idle, GameCache.Instance.TakaneSpotID);
        }

        [Fact]
        public void StoryTakaneYoga_WaitsWithoutFavourOrAwayFromTheShrine()
        {
            var game = Start(2);
            SetFavor(CharacterID.Takane, 29);
            ToShrine(game);
            Assert.False(Events.IsActivated(EventID.StoryTakaneYoga));

            SetFavor(CharacterID.Takane, 30);
            Enter(game, SpotID.Home);
            Assert.False(Events.IsActivated(EventID.StoryTakaneYoga));
            game.Run(TestHost.TownMap, "wait 0.5");
            Assert.False(Host.Game.Require($"{Marker}/Highlight").activeSelf);
        }

        [Fact]
        public void FirstMeetYoshiko_MissedOnItsDayLeavesOnlyTheHintAtTheEventSpot()
        {
            var game = Start(21);
            ToShrine(game);
            Assert.True(Events.IsActivated(EventID.FirstMeetYoshiko));

            TimeManager.Instance.CurrentDay = 22;
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            Assert.False(Events.IsActivated(EventID.FirstMeetYoshiko));

            ClickEventSpot(game);
            Assert.Contains(LocalizeManager.LocalizeText(TextController.Key(0, 3)), Host.Game.Look());
            Assert.NotEqual(EventState.Complete, Events.GetState(EventID.FirstMeetYoshiko));
        }
    }
}
