using System;
using System.IO;
using System.Linq;
using Obmelia.Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obmelia.Tests
{
    // Starts the program as the host does, on a fresh data folder, and types commands into it.
    public static class TestHost
    {
        public static Game Start(string dataPath = null)
        {
            Reset();
            var game = new Game(dataPath ?? NewDataPath());
            game.Boot();
            return game;
        }

        // The warnings logged since the program started (Debug.LogWarning)
        public static readonly System.Collections.Generic.List<string> Warnings = new();
        /// <summary>
        /// The handler is added once, when TestHost is first used. Reset clears the list but keeps
        /// the handler.
        /// </summary>
        static TestHost() => Application.logMessageReceived += (text, _, type) => { if (type == LogType.Warning) Warnings.Add(text); };

        public static void Reset()
        {
            Warnings.Clear();
            FrameLoop.Reset();
            FrameLoop.InstallContext(); // as in the player: async void handlers capture the frame loop's context, not the runner's
            // as in a new process: the plain singletons (data, dialogue, missions, ...) start empty
            foreach (var type in typeof(DataRepositoryManager).Assembly.GetTypes())
                if (type.BaseType is { IsGenericType: true } singleton && singleton.GetGenericTypeDefinition() == typeof(Singleton<>))
                    singleton.GetField("_instance").SetValue(null, null);
            Evlevex.PlayScene.RandomManager._generators.Clear();
            // These statics are not singletons and outlive the reset above, so they are rebuilt
            // here.
            foreach (var id in PlayScene.CharacterData.Heroines) PlayScene.CharacterData.Characters[id] = new PlayScene.CharacterData(id); // their game mission steps
            PlayScene.Managers.GameMission.CurrentGameMissionStep = new();
            // the fishing chances and today's catches, as the program starts with them
            foreach (var (rank, rate) in s_catchRates) PlayScene.Content.Fishing.Fishing.CatchRates[rank] = rate;
            PlayScene.PlayData.TodayClearFishingCount = 0;
        }

        /// <summary>
        /// The rates are copied once, when TestHost is first used, before any test changes them;
        /// Reset writes them back.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<PlayScene.FishRank, float> s_catchRates = new(PlayScene.Content.Fishing.Fishing.CatchRates);

        /// <summary>
        /// Each game gets its own temp folder, so no save carries over between tests.
        /// </summary>
        public static string NewDataPath() => Path.Combine(Path.GetTempPath(), "obmelia-test-" + Guid.NewGuid().ToString("N"));

        // Runs the commands one by one and returns what the last one printed (TownMap: the player's walk to the town map)
        public static string Run(this Game game, params string[] commands)
        {
            string output = "";
            // Only the last command's text is kept. TownMap is a marker run by OpenTownMap, never
            // sent to Execute.
            foreach (var command in commands) output = command == TownMap ? game.OpenTownMap() : game.Execute(command);
            return output;
        }

        public const string TownMap = "(walk to the town map)";

        // The town map opened the player's way: the spot's way to town is clicked (the living room's town door at home, a town
        // arrow or the hotel's street elevator elsewhere), walking first to the room or sector that holds it
        public static string OpenTownMap(this Game game)
        {
            string output = "";
            // Up to six moves, since each click may only bring the player a room or sector closer
            // to the way to town.
            for (int i = 0; i < 6 && !PlayScene.MapUIManager.Instance._mapUI.gameObject.activeSelf; i++)
            {
                var spots = PlayScene.SpotManager.Instance;
                var spot = spots._spots[spots.CurrentSpot];
                var way = spot.GetComponentsInChildren<PlayScene.MovePoint>().FirstOrDefault(p => p.name is "TownDoor" or "TownMovePoint" && p.Interactable)?.gameObject
                    ?? spot.GetComponentsInChildren<PlayScene.Hotel.Lobby.NormalElevator>().FirstOrDefault()?.gameObject;
                // With no way in this spot, it walks to the living room at home or to Sector1
                // elsewhere, and looks again next round.
                string click = way != null ? Game.PathOf(way) : spot is PlayScene.Home.Home ? "Main/Spots/Home/MiniMap/LivingRoom" : "Main/Canvas/SpotUI/Sector1";
                output = game.Run($"click {click}", "wait 2");
            }
            return output;
        }

        // Reads a playing scenario through (Return on each line), then lets the game settle. Asami's galaxy star scene
        // (AsamiGalaxyStarStart, her first request's start) is watched and the space ship game it opens is waited out
        public static void ReadScenario(this Game game, int settle = 2)
        {
            for (int i = 0; i < 30 && ScenarioManager.Instance.IsPlaying; i++) game.Run("key Return", "wait 0.5");
            // A second wait after the scene seems over catches the ship game opening right after
            // it.
            for (int i = 0; i < 40 && SpaceShipScene(); i++) { game.Run("wait 1"); if (!SpaceShipScene()) game.Run("wait 1"); }
            game.Run($"wait {settle}");
        }

        static bool SpaceShipScene() => PlayScene.MiniGameManager.Instance?._playingMiniGame == MiniGameID.AsamiRoomSpaceShip
            || (PlayScene.EventManager.Instance?.IsEventMode == true && PlayScene.EventManager.Instance._playingEventID == EventID.Mission_Asami_Galaxy_Star_Start);

        // The events the moment started (a spot's on entering) play out: their lines are read until none has played for a while
        public static void ReadEvents(this Game game)
        {
            bool Busy() => PlayScene.EventManager.Instance.IsEventMode || ScenarioManager.Instance.IsPlaying;
            for (int i = 0; i < 30; i++)
            {
                // An idle moment is trusted only after 6 more seconds, because a later event may
                // still start.
                if (!Busy()) { game.Run("wait 6"); if (!Busy()) break; }
                game.ReadScenario(1);
            }
        }

        // Next until the night, then once more to go to bed; the night plays out
        public static void Sleep(this Game game)
        {
            var time = PlayScene.TimeManager.Instance;
            int day = time.CurrentDay;
            for (int i = 0; i < 10 && time.CurrentTime != TimeID.Night; i++) { game.Run("click Main/Canvas/TimeUI/NextTime", "wait 1"); if (ScenarioManager.Instance.IsPlaying) game.ReadScenario(1); }
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 1");
            game.PlayNight(day);
        }

        // The night's events play out until the morning (Asami asleep wakes once touched enough, the scenes are read)
        public static void PlayNight(this Game game, int day)
        {
            var time = PlayScene.TimeManager.Instance;
            var events = PlayScene.EventManager.Instance;
            // Ends once the day has changed and nothing beyond the bubble stories stays activated;
            // those wait for a click.
            for (int i = 0; i < 60 && (time.CurrentDay == day || events.ActivateEvents.Except(InBubbles()).Any()); i++)
            {
                // Asami asleep wakes only when touched, so her head is clicked each round.
                if (events.IsEventMode && events._playingEventID == EventID.Sleeping_Normal) game.Run("click Main/Canvas/AsamiSleep/Pose1/Head", "wait 1");
                game.ReadScenario(1);
            }
            for (int i = 0; i < 10 && time.IsGoingNextDay; i++) game.Run("wait 1"); // the morning comes in (the day change's picture)
        }

        // The stories that wait in the heroines' event bubbles for her click (Heroine.Couple.cs)
        public static EventID[] InBubbles() => PlayScene.CharacterManager.Instance._characters.Values
            .SelectMany(c => c.Body._bubble.EventBubble.GetComponentsInChildren<PlayScene.HighlightType>(true)).SelectMany(s => s._candidates).ToArray();

        // Boot -> title -> New Game -> name -> play scene
        public static Game StartPlay(string name = "Yuki", string dataPath = null)
        {
            var game = Start(dataPath);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame", $"type Title/Canvas/Popups/InputNamePopup/Panel/NameField {name}",
                "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3");
            return game;
        }
    }
}
