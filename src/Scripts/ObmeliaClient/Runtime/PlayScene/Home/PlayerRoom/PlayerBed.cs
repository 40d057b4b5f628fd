/*
 * Switches the player bed between its tidy NormalPlayerBed and its messy version according to
 * NeedClean. Interaction is forwarded to the tidy bed only while the bed is not messy. Init hands
 * this bed to the messy version. Completing the HomeFillThePantyPan mini-game swaps the tidy bed
 * back in.
 */
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public class PlayerBed : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField]
        public NormalPlayerBed _normalPlayerBed;

        [SerializeField]
        public MessyPlayerBed _pantyPan;

        public bool NeedClean => _pantyPan.IsMess;
        public TimeID CurrentTime => TimeManager.GlobalCurrentTime;
        public HomePlayerRoom PlayerRoom => GetComponentInParent<HomePlayerRoom>(true);

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                // The tidy bed is interactable only when this bed is interactable and no clean-up
                // is pending.
                _normalPlayerBed.Interactable = !NeedClean && value;
            }
        }

        public void Init()
        {
            _pantyPan.Init(this);
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe<MiniGameID>(MiniGameEvent.Complete, MiniGameID.HomeFillThePantyPan, OnCompleteFillPantyPant);
        }

        public override void Show()
        {
            if (NeedClean)
            {
                _normalPlayerBed.Hide();
                _pantyPan.Show();
            }
            else
            {
                _normalPlayerBed.Show();
                _pantyPan.Hide();
            }
        }

        public override void Hide()
        {
            _normalPlayerBed.Hide();
            _pantyPan.Hide();
        }

        private void OnCompleteFillPantyPant(MiniGameID miniGameID)
        {
            // Swaps the visuals directly without re-reading NeedClean, and leaves the Interactable
            // flags as they are.
            _normalPlayerBed.Show();
            _pantyPan.Hide();
        }
    }
}
