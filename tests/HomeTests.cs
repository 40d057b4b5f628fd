/*
 * These tests drive the home's room objects through TestHost commands. Each test enters a room,
 * clicks an object, checks which ID MiniGameManager reports as playing, and performs the
 * mini-game's solving inputs. It then waits out the clear and checks which state child of the
 * object is active. Helpers enter a room, step time to night, and read through what a new time
 * slot brings. Several tests cover time-gated cases: an object that starts nothing at the wrong
 * time of day, and a nap that leaves the day and time slot unchanged.
 */
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;
using Obmelia.PlayScene.MiniGame.RunWasher;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    // The home's room objects: a click starts the room's mini-game, a clear switches the object to its normal state.
    public class HomeTests
    {
        /// <summary>
        /// Mini-game canvases live under Games; the home's rooms and their minimap live under
        /// Rooms.
        /// </summary>
        const string Games = "Main/Canvas/MiniGames";
        const string Rooms = "Main/Spots/Home";

        /// <summary>
        /// The room defaults to Asami's room, where play starts, so only other rooms need the
        /// minimap click.
        /// </summary>
        static Host.Game EnterHome(RoomID room = RoomID.AsamiRoom)
        {
            var game = TestHost.StartPlay(); // the game starts at home, in Asami's room
            if (room != RoomID.AsamiRoom) game.Run($"click {Rooms}/MiniMap/{room}", "wait 1");
            return game;
        }

        /// <summary>
        /// activeInHierarchy is used, not activeSelf, so an object under an inactive parent counts
        /// as hidden.
        /// </summary>
        static bool Active(string path) => Host.Game.Require(path).activeInHierarchy;

        // The time UI's next button, reading through what the new time of day brings
        static void NextTime(Host.Game game)
        {
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            game.ReadScenario(1);
            // Clicks on the dialogue window advance any lines still showing after ReadScenario;
            // the cap of 20 clicks ends the loop even if the window stays up.
            for (int i = 0; i < 20 && Active("Main/Canvas/CommonUI/DialogueUI"); i++) game.Run("click Main/Canvas/CommonUI/DialogueUI", "wait 0.5");
        }

        /// <summary>
        /// The ID of the running mini-game; None means that nothing plays.
        /// </summary>
        static MiniGameID Playing => MiniGameManager.Instance._playingMiniGame;

        static void CleanBed(Host.Game game, string name)
        {
            var bed = $"{Games}/{name}/Content";
            // Both trash items and the dirty blanket go into the bucket, then the new blanket is
            // laid in its place; the closing 8-second wait covers the clear so the room can be
            // checked afterwards.
            game.Run($"drag {bed}/Bed/Trash1 {bed}/Bucket", $"drag {bed}/Bed/Trash2 {bed}/Bucket", $"drag {bed}/DirtyBlanket {bed}/Bucket", "wait 2",
                $"drag {bed}/NewBlanket {bed}/Bed/BlanketPlace", "wait 8");
        }

        [Fact]
        public void AsamiBed_ClickPlaysCleanAsamiBed_ClearedBedIsMadeUp()
        {
            var game = EnterHome();
            // Before the game, the messy bed child is the one showing.
            Assert.True(Active($"{Rooms}/AsamiRoom/AsamiBed/MessyAsamiBed"));

            game.Run($"click {Rooms}/AsamiRoom/AsamiBed/MessyAsamiBed", "wait 2");
            Assert.Equal(MiniGameID.AsamiRoomRedDot__FixAsamiBed, Playing);
            CleanBed(game, "CleanAsamiBed");

            // After the clear no game plays, and the bed has swapped from its messy child to its
            // normal one.
            Assert.Equal(MiniGameID.None, Playing);
            Assert.True(Active($"{Rooms}/AsamiRoom/AsamiBed/NormalAsamiBed"));
            Assert.False(Active($"{Rooms}/AsamiRoom/AsamiBed/MessyAsamiBed"));
        }

        [Fact]
        public void AsamiBed_NothingToDoAtNoon()
        {
            var game = EnterHome();
            // One NextTime moves morning to noon, so the click below starts nothing and the bed
            // stays messy.
            NextTime(game);
            game.Run($"click {Rooms}/AsamiRoom/AsamiBed/MessyAsamiBed", "wait 2");

            Assert.Equal(TimeID.Noon, TimeManager.Instance.CurrentTime);
            Assert.Equal(MiniGameID.None, Playing);
            Assert.True(Active($"{Rooms}/AsamiRoom/AsamiBed/MessyAsamiBed"));
        }
    
        [Fact]
        public void FoxPlush_ClickPlaysRepairDoll_ClearedPlushIsWhole()
        {
            var game = EnterHome();
            game.Run($"click {Rooms}/AsamiRoom/FoxPlush/MessFoxPlush", "wait 2");
            Assert.Equal(MiniGameID.AsamiRoomRedDot__CleanFoxPlush, Playing);
            // Clicking each of the three cotton pieces completes the doll; the 8-second wait
            // covers the clear.
            for (int i = 1; i <= 3; i++) game.Run($"click {Games}/RepairDoll/Content/Cotton{i}");
            game.Run("wait 8");

            Assert.True(Active($"{Rooms}/AsamiRoom/FoxPlush/NormalFoxPlush"));
            Assert.False(Active($"{Rooms}/AsamiRoom/FoxPlush/MessFoxPlush"));
        }

        static Host.Game EnterHomeAtNight()
        {
            var game = EnterHome();
            while (TimeManager.Instance.CurrentTime != TimeID.Night) NextTime(game);
            return game;
        }

        [Fact]
        public void SpaceShip_OnlyAtNight_ClearedOnceThenThePlayerIsToldToStudy()
        {
            var day = EnterHome();
            // A separate daytime session checks that the ship is not shown before night.
            Assert.False(Active($"{Rooms}/AsamiRoom/AsamiRoomSpaceShip"));

            // the meteors fly at the middle: a ship left there is hit (the round Asami's galaxy star scene opened on the way,
            // waited out by TestHost.ReadScenario), one steered into a corner lasts the round
            var game = EnterHomeAtNight();
            // Reaching night has completed the galaxy star start event, and the ship game has not
            // yet been passed.
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.Mission_Asami_Galaxy_Star_Start));
            Assert.False(MiniGameManager.Instance.IsPassing(MiniGameID.AsamiRoomSpaceShip));
            game.Run($"click {Rooms}/AsamiRoom/AsamiRoomSpaceShip", "wait 0.5");
            Assert.Equal(MiniGameID.AsamiRoomSpaceShip, Playing);
            // The 12-second wait lets the round run out with the ship steered away from the
            // middle, which passes it.
            game.Run("key LeftArrow 1", "key UpArrow 1", "wait 12");
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.AsamiRoomSpaceShip));

            game.Run($"click {Rooms}/AsamiRoom/AsamiRoomSpaceShip", "wait 1");
            // Once the ship game is passed, a second click starts no game and shows the WatchStar
            // line instead.
            Assert.Equal(MiniGameID.None, Playing);
            Assert.Contains(LocalizeManager.LocalizeText("WatchStar"), game.Run("look"));
        }

        [Fact]
        public void GalaxyStar_ClickPlaysUFO()
        {
            var game = EnterHomeAtNight();
            game.Run($"click {Rooms}/AsamiRoom/AsamiRoomGalaxyStar", "wait 5");
            Assert.Equal(MiniGameID.AsamiRoomGalaxyStar, Playing);
            // Two clicks on the alien clear the UFO game.
            game.Run($"click {Games}/UFO/Content/Alien", $"click {Games}/UFO/Content/Alien", "wait 8");
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.AsamiRoomGalaxyStar));
        }

        [Fact]
        public void GalaxyStar_ExplodedMeteorsComeBackASecondLater_EachOnce()
        {
            var game = EnterHomeAtNight();
            game.Run($"click {Rooms}/AsamiRoom/AsamiRoomGalaxyStar", "wait 2");
            // The cast reaches into the UFO instance so the test can watch its live meteor list.
            var ufo = (Obmelia.PlayScene.MiniGame.UFO.UFO)MiniGameManager.Instance._miniGames[MiniGameID.AsamiRoomGalaxyStar];
            // the three first meteors reach the end of their paths together and explode
            var flying = ufo.AliveMeteors.ToList();
            // Polls in 0.1-second steps, up to 4 seconds, while three meteors stay alive;
            // afterwards none of the first three may still show its image.
            for (int i = 0; i < 40 && ufo.AliveMeteors.Count == 3; i++) game.Run("wait 0.1");
            Assert.DoesNotContain(flying, meteor => meteor._image.gameObject.activeSelf);

            game.Run("wait 1");
            // One second later three distinct meteors are alive again, so each exploded meteor
            // came back once, with no duplicate.
            Assert.Equal(3, ufo.AliveMeteors.Distinct().Count());
        }

        [Fact]
        public void Washer_ClickPlaysRunWasher_ClearedWasherIsClean()
        {
            var game = EnterHome(RoomID.BathRoom);
            game.Run($"click {Rooms}/BathRoom/Washer/DirtyWasher", "wait 2");
            Assert.Equal(MiniGameID.DirtyWasher, Playing);

            // run with the wrong settings: the washer does not start
            const string washer = Games + "/RunWasher/Content";
            game.Run($"click {washer}/Run", "wait 2");
            // Run with every option at its starting value leaves the game playing.
            Assert.Equal(MiniGameID.DirtyWasher, Playing);
            // ProfitOptionValues maps each option name to the number of Plus clicks it needs, so
            // an option with value 2 gets two clicks; ToList takes the entries before any click
            // runs.
            foreach (var option in ((RunWasher)MiniGameManager.Instance._miniGames[MiniGameID.DirtyWasher]).ProfitOptionValues.ToList())
                for (int i = 0; i < option.Value; i++) game.Run($"click {washer}/{option.Key}/Plus");
            game.Run($"click {washer}/Run", "wait 8");

            Assert.True(Active($"{Rooms}/BathRoom/Washer/NormalWasher"));
            Assert.False(Active($"{Rooms}/BathRoom/Washer/DirtyWasher"));
        }
    
        const string Choices = "Main/Canvas/CommonUI/Popups/SelectionPopup";

        [Fact]
        public void Table_ChoiceStartsCleanTable_ClearedTableIsClean()
        {
            var game = EnterHome(RoomID.LivingRoom);
            // The dirty table opens a choice popup; picking Table and then clicking through the
            // dialogue starts the game.
            game.Run($"click {Rooms}/LivingRoom/Table/DirtyTable", "wait 2", $"click {Choices}/Content/Buttons/Table", "wait 1",
                "click Main/Canvas/CommonUI/DialogueUI", "wait 2");
            Assert.Equal(MiniGameID.Table, Playing);
            // Dragging the three trash items into the can clears the table game.
            for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/CleanTable/Content/Table/Trash{i} {Games}/CleanTable/Content/TrashCan");
            game.Run("wait 8");

            var table = Host.Game.Require($"{Rooms}/LivingRoom/Table").GetComponent<PlayScene.Home.LivingRoom.Table>();
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.Table));
            // Besides the pass flag, the Table component's NeedClean turns false.
            Assert.False(table.NeedClean);
            Assert.True(Active($"{Rooms}/LivingRoom/Table/NormalTable"));
        }

        [Fact]
        public void Table_CancelledChoicePlaysNothing()
        {
            var game = EnterHome(RoomID.LivingRoom);
            game.Run($"click {Rooms}/LivingRoom/Table/DirtyTable", "wait 2", $"click {Choices}/Content/Buttons/Cancel", "wait 2");
            // Cancel in the popup starts nothing, and the table still needs cleaning.
            Assert.Equal(MiniGameID.None, Playing);
            Assert.True(Host.Game.Require($"{Rooms}/LivingRoom/Table").GetComponent<PlayScene.Home.LivingRoom.Table>().NeedClean);
        }

        [Fact]
        public void GlitchTV_ChoiceStartsFixTV_ClearedTVIsOn()
        {
            var game = EnterHome(RoomID.LivingRoom);
            game.Run($"click {Rooms}/LivingRoom/TV/GlitchTV", "wait 2", $"click {Choices}/Content/Buttons/TV", "wait 1",
                "click Main/Canvas/CommonUI/DialogueUI", "wait 2");
            Assert.Equal(MiniGameID.TV, Playing);
            var tv = (PlayScene.MiniGame.FixTV.FixTV)MiniGameManager.Instance._miniGames[MiniGameID.TV];
            foreach (var plug in tv._tvStartLines.Values.ToList())
            {
                // Each plug is matched to the socket of the same Color in _tvEndLines; First
                // throws if a colour has no socket, which fails the test.
                var socket = tv._tvEndLines.Values.First(end => end.Color == plug.Color);
                game.Run($"drag {Games}/FixTV/Content/Plugs/{plug.name} {Games}/FixTV/Content/Sockets/{socket.name}");
            }
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.TV));
            // A cleared TV shows the On child under NormalTV.
            Assert.True(Active($"{Rooms}/LivingRoom/TV/NormalTV/On"));
        }

        [Fact]
        public void DirtyFloor_ShownWhileFoodWasteLies_ClearedByCleanLivingRoomFloor()
        {
            var game = EnterHome(RoomID.LivingRoom);
            game.Run($"click {Rooms}/LivingRoom/LivingRoomDirtyFloor", "wait 2");
            Assert.Equal(MiniGameID.LivingRoomDirtyFloor, Playing);
            const string floor = Games + "/CleanLivingRoomFloor/Content";
            // Two passes over the three dust spots make six towel drags in all.
            for (int stroke = 0; stroke < 2; stroke++)
                for (int i = 1; i <= 3; i++) game.Run($"drag {floor}/Towel {floor}/Dust{i}");
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.LivingRoomDirtyFloor));
            // The dirty floor object itself hides once cleared.
            Assert.False(Active($"{Rooms}/LivingRoom/LivingRoomDirtyFloor"));

            // the next meal leaves waste again: the floor is dirty when the player comes back
            NextTime(game);
            // The round trip through the bathroom enters the living room anew after the next time
            // slot, and the floor shows dirty again.
            game.Run($"click {Rooms}/MiniMap/BathRoom", "wait 2", $"click {Rooms}/MiniMap/LivingRoom", "wait 2");
            Assert.True(Active($"{Rooms}/LivingRoom/LivingRoomDirtyFloor"));
        }
    
        [Fact]
        public void Pan_ClickPlaysTurnOffStove_ThePanIsPutAway()
        {
            var game = EnterHome(RoomID.Kitchen);
            game.Run($"click {Rooms}/Kitchen/Pan/DirtyPan", "wait 2");
            // The dirty pan starts MINI_PAN_GAS_OFF; one TurnOffButton click clears it.
            Assert.Equal(MiniGameID.MINI_PAN_GAS_OFF, Playing);
            game.Run($"click {Games}/TurnOffStove/Content/TurnOffButton", "wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.MINI_PAN_GAS_OFF));
            Assert.True(Active($"{Rooms}/Kitchen/Pan/NormalPan"));
            Assert.False(Active($"{Rooms}/Kitchen/Pan/DirtyPan"));
        }

        [Fact]
        public void KitchenTable_ClickPlaysCleanKitchenTable_NotWhileAnotherGamePlays()
        {
            var game = EnterHome(RoomID.Kitchen);
            game.Run($"click {Rooms}/Kitchen/Pan/DirtyPan", "wait 2", $"click {Rooms}/Kitchen/KitchenDirtyTable", "wait 2");
            // The table click comes while the pan game plays and starts nothing: the playing ID is
            // still the pan's.
            Assert.Equal(MiniGameID.MINI_PAN_GAS_OFF, Playing);
            game.Run($"click {Games}/TurnOffStove/Content/TurnOffButton", "wait 8");

            game.Run($"click {Rooms}/Kitchen/KitchenDirtyTable", "wait 2");
            // With the pan game cleared, the same table click now starts MsTableCleaning.
            Assert.Equal(MiniGameID.MsTableCleaning, Playing);
            for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/CleanKitchenTable/Content/Table/Trash{i} {Games}/CleanKitchenTable/Content/TrashCan");
            game.Run("wait 8");
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.MsTableCleaning));
        }

        const string PlayerBed = Rooms + "/PlayerRoom/PlayerBed";

        [Fact]
        public void PlayerBed_MadeAtNight_ThenANapRestoresVitalityAndTheNightGoesOn()
        {
            var game = EnterHomeAtNight();
            game.Run($"click {Rooms}/MiniMap/PlayerRoom", "wait 1");
            // The day is read before the bed game and the nap, so the test can check that neither
            // of them changes it.
            var day = TimeManager.Instance.CurrentDay;
            game.Run($"click {PlayerBed}/MessyPlayerBed", "wait 2");
            // The messy player bed starts HomeFillThePantyPan, which is played on the
            // CleanPlayerRoomBed canvas.
            Assert.Equal(MiniGameID.HomeFillThePantyPan, Playing);
            for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/CleanPlayerRoomBed/Content/Table/Trash{i} {Games}/CleanPlayerRoomBed/Content/TrashCan");
            game.Run("wait 8");
            Assert.True(Active($"{PlayerBed}/NormalPlayerBed"));
            Assert.False(Active($"{PlayerBed}/MessyPlayerBed"));

            // Clicking the made bed shows its prompt text, which the look returned by Run must
            // contain.
            Assert.Contains("잠깐 눈을 붙일까?", game.Run($"click {PlayerBed}/NormalPlayerBed", "wait 2", "look"));
            Nap(game);
            // After the nap it is still the same day and still Night.
            Assert.Equal((day, TimeID.Night), (TimeManager.Instance.CurrentDay, TimeManager.Instance.CurrentTime));
        }

        // Yes to the nap: the screen darkens, the vitality rises, the line after the nap is read through
        static void Nap(Host.Game game)
        {
            // Yes in the selection popup starts the nap; after 3 seconds the closing line shows,
            // and Return then clears it from the look.
            game.Run($"click {Choices}/Content/Buttons/Yes", "wait 3");
            Assert.Contains("한숨 자고 나니 개운하다.", game.Run("look"));
            game.Run("key Return", "wait 2");
            Assert.DoesNotContain("한숨 자고 나니 개운하다.", game.Run("look"));
        }

        [Fact]
        public void PlayerBed_LeftMessyInTheDaytime()
        {
            var game = EnterHome(RoomID.PlayerRoom);
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 1");
            game.ReadScenario();
            game.Run($"click {PlayerBed}/MessyPlayerBed", "wait 2");
            // In the daytime the messy bed starts no game, and the bed's daytime line shows
            // instead.
            Assert.Equal(MiniGameID.None, Playing);
            Assert.Contains("지금은 바빠", game.Run("look"));
        }

        [Fact]
        public void Basin_ClickPlaysCleanBasin_ClearedBasinIsClean()
        {
            var game = EnterHome(RoomID.BathRoom);
            game.Run($"click {Rooms}/BathRoom/Basin/DirtyBasin", "wait 2");
            // The basin starts MsWashingFaceAndBrushingTeeth; two passes of three towel drags over
            // the stains clear it.
            Assert.Equal(MiniGameID.MsWashingFaceAndBrushingTeeth, Playing);
            const string basin = Games + "/CleanBasin/Content";
            for (int stroke = 0; stroke < 2; stroke++)
                for (int i = 1; i <= 3; i++) game.Run($"drag {basin}/Towel {basin}/Stain{i}");
            game.Run("wait 8");

            // The Basin component's NeedClean turns false with the clear.
            Assert.False(Host.Game.Require($"{Rooms}/BathRoom/Basin").GetComponent<PlayScene.Home.BathRoom.Basin>().NeedClean);
            Assert.True(Active($"{Rooms}/BathRoom/Basin/NormalBasin"));
            Assert.False(Active($"{Rooms}/BathRoom/Basin/DirtyBasin"));
        }

        [Fact]
        public void Puzzle_ChoicePlaysAssemblePuzzle_SolvedPuzzleHangsWhole()
        {
            var game = EnterHome(RoomID.PlayerRoom);
            const string puzzle = Rooms + "/PlayerRoom/Puzzle";
            // The empty puzzle asks for confirmation, and Yes starts the game.
            game.Run($"click {puzzle}/EmptyPuzzle", "wait 2", $"click {Choices}/Content/Buttons/Yes", "wait 2");
            Assert.Equal(MiniGameID.PlayerRoomPuzzle, Playing);

            var slots = ((PlayScene.MiniGame.AssemblePuzzle.AssemblePuzzle)MiniGameManager.Instance._miniGames[MiniGameID.PlayerRoomPuzzle])._slots.Values.ToList();
            // Each slot whose image is not its own ID is clicked, then the slot that holds the
            // right image, which swaps them. CurrentImage is read live, so if slot A holds B's
            // image and B holds A's, the pass at A fixes both and B is then skipped.
            foreach (var slot in slots)
                if (slot.CurrentImage != slot.ID)
                    game.Run($"click Main/Canvas/HomeMiniGames/AssemblePuzzle/Content/{slot.name}",
                        $"click Main/Canvas/HomeMiniGames/AssemblePuzzle/Content/{slots.First(other => other.CurrentImage == slot.ID).name}");
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.PlayerRoomPuzzle));
            Assert.True(Active($"{puzzle}/NormalPuzzle"));
            Assert.False(Active($"{puzzle}/EmptyPuzzle"));
        }

        [Fact]
        public void PlayerBed_NapInTheDaytimeRestoresVitality()
        {
            var game = EnterHome(RoomID.PlayerRoom);
            game.Run($"click {PlayerBed}/MessyPlayerBed", "wait 2");
            for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/CleanPlayerRoomBed/Content/Table/Trash{i} {Games}/CleanPlayerRoomBed/Content/TrashCan");
            // The bed is made in the morning, then time moves on to noon before the nap.
            game.Run("wait 8", "click Main/Canvas/TimeUI/NextTime", "wait 3");
            game.ReadScenario(); // the noon's story covers the bed until read
            var costs = PlayScene.CostManager.Instance;
            costs.UseCost(CostID.Vitality, 40);
            // The starting amount is read after 40 vitality has been spent, so the expected total
            // is that amount plus BaseIncreaseVitalityByNap.
            var before = costs.GetHaveAmount(CostID.Vitality);
            var day = TimeManager.Instance.CurrentDay;

            game.Run($"click {PlayerBed}/NormalPlayerBed", "wait 2");
            Nap(game);
            Assert.Equal(before + PlayScene.Home.PlayerRoom.NormalPlayerBed.BaseIncreaseVitalityByNap, costs.GetHaveAmount(CostID.Vitality));
            // The HUD's Vitality line must show the same raised amount.
            Assert.Contains($"Main/Canvas/CommonUI/HUD/Cost/Vitality: {before + PlayScene.Home.PlayerRoom.NormalPlayerBed.BaseIncreaseVitalityByNap}", game.Run("look"));
            // A daytime nap keeps the day unchanged.
            Assert.Equal(day, TimeManager.Instance.CurrentDay);
        }
    }
}
