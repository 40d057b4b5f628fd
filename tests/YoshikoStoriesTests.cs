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

        // By the town map; the events the entry plays (the shrine's wishes) are read through
        static void Enter(Host.Game game, SpotID spot)
        {
            game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}", "wait 2");
            game.ReadEvents();
        }

        static void ToShrine(Host.Game game) => Enter(game, SpotID.Shrine);

        // the event's wait-complete button, on its stage
        static string Complete(EventID id) => $"click {Host.Game.PathOf(Events._events[id]._waitCompleteButton)}";

        // The town map shows the event spot; a click on it starts the event's lines
        static void ClickEventSpot(Host.Game game) => game.Run(TestHost.TownMap, "wait 0.5", $"click {Marker}", "wait 1");

        static void Read(Host.Game game, int lines)
        {
            // Each line gets a click and half a second. The closing two seconds let the last line
            // close.
            for (int i = 0; i < lines; i++) game.Run(Dialogue, "wait 0.5");
            game.Run("wait 2");
        }

        // The first shrine visit: Yoshiko is seen from afar; the wishes that play there are read
        static void VisitShrine(Host.Game game)
        {
            ToShrine(game);
            game.ReadScenario(6);
            while (Host.Game.Look().Contains("DialogueUI/Panel/Line/Text")) game.Run(Dialogue, "wait 0.5");
            // Going home means the next ToShrine enters the shrine fresh.
            Enter(game, SpotID.Home);
        }

        static void SleepUntil(Host.Game game, int day)
        {
            // The loop is capped at 30 sleeps, so a day counter that never reaches the day stops
            // the test rather than hanging it.
            for (int i = 0; i < 30 && TimeManager.Instance.CurrentDay < day; i++) StoryEventTests.Sleep(game);
        }

        // A shrine visit on day 20 leaves the meeting waiting; on day 21 it is activated
        static Host.Game MeetingDay()
        {
            var game = TestHost.StartPlay();
            VisitShrine(game);
            // A visit on day 20 is too early. Only the day 21 visit activates the meeting.
            SleepUntil(game, 20);
            ToShrine(game);
            Assert.False(Events.IsActivated(EventID.FirstMeetYoshiko));
            SleepUntil(game, 21);
            ToShrine(game);
            Assert.True(Events.IsActivated(EventID.FirstMeetYoshiko));
            return game;
        }

        [Fact]
        public void FirstMeetYoshiko_OnDay21AfterAShrineVisitPlaysFromTheEventSpot_TheRingNeverComes()
        {
            var game = MeetingDay();
            var complete = Events._events[EventID.FirstMeetYoshiko]._waitCompleteButton;
            // The button stays hidden until the event's scenes are up.
            Assert.False(complete.activeInHierarchy);

            ClickEventSpot(game);
            Assert.True(Host.Game.Require($"{Marker}/Highlight").activeSelf);
            Assert.Contains(LocalizeManager.LocalizeText("Obmelia-2615"), Host.Game.Look());
            Read(game, 6);
            // The wait of 4 lets the meeting's scenes load.
            game.Run("wait 4");
            // the meeting's scenes load: the farm at night, Yoshiko there; the event waits for the player on its stage
            Assert.True(complete.activeInHierarchy);
            Assert.Equal(SpotID.Farm, GameCache.Instance.CharacterSpotData[CharacterID.Yoshiko].BackupSpotID);
            Assert.Equal(TimeID.Night, TimeManager.Instance.CurrentTime);

            game.Run(Complete(EventID.FirstMeetYoshiko), "wait 1");
            Assert.Equal(EventState.Complete, Events.GetState(EventID.FirstMeetYoshiko));
            // Finishing the event also clears its activation.
            Assert.False(Events.IsActivated(EventID.FirstMeetYoshiko));

            // her ring also waits for Takane showing the field (TakaneShowField), an event the code never holds
            SleepUntil(game, 22);
            ToShrine(game);
            Assert.False(Events.IsActivated(EventID.YoshikoGiveRing));
        }

        // Takane's favour reaches the yoga's 30 with her date (taken on her click the day she wants one, DateTests)
        [Fact]
        public void StoryTakaneYoga_InTheMorningAtTheShrineAfterHerDatePlaysAndSendsTakaneHome()
        {
            // 20000 gold pays for the date.
            var game = DateTests.StartUntilDateWish(CharacterID.Takane, 20000);   // gold for the date (a player's fishing and selling)
            VisitShrine(game);
            Assert.False(Events.IsActivated(EventID.StoryTakaneYoga));   // her favour is below it
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 1", "click Main/Canvas/DateScene/Ask/Yes", "wait 3");
            // At most 60 steps are clicked while Takane still wishes for the date.
            for (int i = 0; i < 60 && DateTests.Wishes(CharacterID.Takane); i++) game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 3");
            // The yoga belongs to the morning, so the night is slept first.
            StoryEventTests.Sleep(game);
            Assert.False(Events.IsActivated(EventID.StoryTakaneYoga));   // away from the shrine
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
            // At the end, Takane is sent to her idle spot in the living room.
            Assert.Equal(SpotID.LivingRoom_Idle, GameCache.Instance.TakaneSpotID);
        }

        [Fact]
        public void FirstMeetYoshiko_MissedOnItsDayLeavesOnlyTheHintAtTheEventSpot()
        {
            var game = MeetingDay();
            StoryEventTests.Sleep(game);
            // One sleep after day 21 makes it day 22. The day has passed and the meeting is no
            // longer active.
            Assert.Equal(22, TimeManager.Instance.CurrentDay);
            Assert.False(Events.IsActivated(EventID.FirstMeetYoshiko));

            ClickEventSpot(game);
            // Without the event, the spot only gives its hint text and the event stays incomplete.
            Assert.Contains(LocalizeManager.LocalizeText(TextController.Key(0, 3)), Host.Game.Look());
            Assert.NotEqual(EventState.Complete, Events.GetState(EventID.FirstMeetYoshiko));
        }
    }
}
