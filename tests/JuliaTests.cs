/*
 * Checks the beach NPC's click behaviour with its talk draw pinned. Each test instance captures
 * the live JuliaStartTalkRand entry list and a copy of it. AtBeach strips the live list down to
 * one talk index, and Dispose, which xUnit calls after each test, restores the copied entries. The
 * tests then click the NPC and assert on the player's interaction state and the dialogue shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.MainSector;
using UnityEngine;
using Xunit;
using JuliaNpc = Obmelia.PlayScene.Beach.MainSector.Julia.Julia;

namespace Obmelia.Tests
{
    public class JuliaTests : IDisposable
    {
        const string Julia = "Main/Spots/Beach/MainSector/Julia";
        const string Dialogue = "Main/Canvas/CommonUI/DialogueUI";

        /// <summary>
        /// The player character of the running play game, read anew on each access.
        /// </summary>
        static GameManager.PlayCharacter Player => GameManager.Instance.Play.Player;

        // The talk draw of a click is set by each test and put back after it
        readonly List<(int index, float percent)> _talkDraw = DataManager.Instance.Play.Rand.JuliaStartTalkRand.Entries;
        /// <summary>
        /// A copy taken when the test instance is built, before any test filters the live list;
        /// Dispose refills from it.
        /// </summary>
        readonly (int index, float percent)[] _tableDraw = DataManager.Instance.Play.Rand.JuliaStartTalkRand.Entries.ToArray();

        public void Dispose()
        {
            // Clear then AddRange refills the shared list object in place rather than replacing
            // it.
            _talkDraw.Clear();
            _talkDraw.AddRange(_tableDraw);
        }

        // The beach from a new game; a click draws the given talk (0: a new talk, JuliaInsight: only a look)
        Host.Game AtBeach(int talk = 0)
        {
            Singleton<GameManager>._instance = null;
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Beach", "wait 2");
            // Keeps only entries whose index equals talk, so every click draws that talk; with the
            // default 0 only index-0 entries stay.
            _talkDraw.RemoveAll(entry => entry.index != talk);
            return game;
        }

        [Fact]
        public void Click_SunscreenTouchThenHerTalk_PlayerFreeAfter()
        {
            var game = AtBeach();
            var julia = Host.Game.Require(Julia).GetComponent<JuliaNpc>();
            game.Run($"click {Julia}", "wait 4");
            Assert.Contains("Oh, it's you again", Host.Game.Look());
            // A talk click plays the towel interaction, loads three talk lines and records the
            // NPC's DataID as the target.
            Assert.Equal(InteractType.Towel, Player.LastInteract);
            Assert.Equal(3, julia.TalkDialogueDatas.Count);
            Assert.Equal((int)DataID.Julia, Player.InteractTargetID);

            // Three dialogue clicks, one per loaded line, close the dialogue and free the player.
            game.Run($"click {Dialogue}", "wait 1", $"click {Dialogue}", "wait 1", $"click {Dialogue}", "wait 1");
            Assert.False(CommonUIManager.Instance._dialogueUI.IsOpened);
            Assert.Equal(CharacterState.Normal, Player.State);
            Assert.Equal(2, julia.TalkDialogueDatas.Count); // the talk used up its first line
        }

        [Fact]
        public void LookOnlyDraw_SheTalksWithoutTheSunscreen()
        {
            var game = AtBeach((int)JuliaTextType.JuliaInsight);
            game.Run($"click {Julia}", "wait 4");
            // With JuliaInsight drawn no interaction is recorded, yet the same greeting appears.
            Assert.Null(Player.LastInteract);
            Assert.Contains("Oh, it's you again", Host.Game.Look());
        }

        [Fact]
        public void WhilePlayerIsBusy_SheIsHiddenAtTheNextRefreshAndClicksDoNothing()
        {
            var game = AtBeach();
            var julia = Host.Game.Require(Julia).GetComponent<JuliaNpc>();
            game.Run($"click {Julia}", "wait 4");   // her talk keeps the player busy
            Assert.Equal(CharacterState.Interact, Player.State);
            // NextTime advances the clock while the player is still in the interaction, and the
            // refresh that follows hides the NPC.
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            Assert.False(julia.Interactable);
            Assert.False(julia.gameObject.activeSelf);
            Assert.Contains("is hidden", game.Run($"click {Julia}"));
        }
    }
}
