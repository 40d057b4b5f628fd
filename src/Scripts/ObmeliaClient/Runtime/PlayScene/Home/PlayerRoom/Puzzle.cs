/*
 * Keeps the player-room puzzle's look in step with its mini-game. While the mini-game is
 * unfinished or has no data, Interactable is true and the empty puzzle shows. Once it is complete,
 * the normal puzzle shows. Init gives the empty puzzle its owner and sets the starting state, and
 * the completion event works that state out again.
 */
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public class Puzzle : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField]
        public NormalPuzzle _normalPuzzle;

        [SerializeField]
        public EmptyPuzzle _emptyPuzzle;

        [SerializeField]
        public MiniGameID _miniGameID = MiniGameID.PlayerRoomPuzzle;

        public MiniGameDTO MiniGameData => DataRepositoryManager.Instance.GetMiniGameData(_miniGameID);

        /// <summary>
        /// Missing mini-game data is treated as unfinished.
        /// </summary>
        public bool NeedClean => MiniGameData == null || MiniGameData.IsComplete == false;

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                // Equal values return early, so the two puzzle objects are not swapped again.
                if (value == Interactable)
                    return;

                if (value == false)
                {
                    _normalPuzzle.Show();
                    _emptyPuzzle.Hide();
                }
                else
                {
                    _normalPuzzle.Hide();
                    _emptyPuzzle.Show();
                }

                _interactable = value;
            } 
        }

        public void Init()
        {
            _emptyPuzzle.Init(this);
            Interactable = NeedClean;
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe<MiniGameID>(MiniGameEvent.Complete, _miniGameID, OnCompleteCurrentMiniGame);
        }

        public override void Show()
        {
            // Show follows the stored flag instead of re-reading NeedClean.
            if (_interactable)
            {
                _emptyPuzzle.Show();
                _normalPuzzle.Hide();
            }
            else
            {
                _normalPuzzle.Show();
                _emptyPuzzle.Hide();
            }
        }

        public override void Hide()
        {
            _emptyPuzzle.Hide();
            _normalPuzzle.Hide();
        }

        private void OnCompleteCurrentMiniGame(MiniGameID miniGameID)
        {
            // Derives interaction again from NeedClean. For example, once the data reports
            // completion, Interactable becomes false and the normal puzzle appears.
            Interactable = NeedClean;
        }
    }
}
