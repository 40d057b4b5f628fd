/*
 * Switches the bed spot between its tidy and messy children according to whether the bed-fixing
 * mini game has been passed. Init must run first: it gives the messy child this object, picks the
 * visible child and subscribes to mini game results. A later pass of that game can then swap the
 * messy bed for the tidy one.
 */
using System;
using Obmelia;
using UnityEngine;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public class AsamiBed : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalAsamiBed _normalAsamiBed;
        [SerializeField] public MessyAsamiBed _messyAsamiBed;

        /// <summary>
        /// True until MiniGameManager reports the bed-fixing game as passed; it is read again on
        /// every Show.
        /// </summary>
        public bool NeedAssemble => !MiniGameManager.Instance.IsPassing(MiniGameID.AsamiRoomRedDot__FixAsamiBed);

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                // Forwarded so that the messy child's hover and click gating follows this spot.
                _messyAsamiBed.Interactable = value;
            }
        }

        public void Init()
        {
            _messyAsamiBed.Init(this);

            Show();

            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            EventManager.Subscribe(EventManager.EventKey.OnMiniGameFinished, (Action<MiniGameID>)OnMiniGameFinished, this);
        }

        public override void Show()
        {
            if (NeedAssemble)
            {
                _normalAsamiBed.Hide();
                _messyAsamiBed.Show();
            }
            else
            {
                _normalAsamiBed.Show();
                _messyAsamiBed.Hide();
            }
        }

        public override void Hide()
        {
            _normalAsamiBed.Hide();
            _messyAsamiBed.Hide();
        }

        public void OnMiniGameFinished(MiniGameID miniGameID)
        {
            if (miniGameID is not MiniGameID.AsamiRoomRedDot__FixAsamiBed)
                return;

            // A finished game is not enough on its own: the messy bed's bubble must already be
            // Cleaned before the view is rebuilt.
            if (_messyAsamiBed._bubble.ConversationState is not ConversationState.Cleaned)
                return;

            Show();
        }
    }
}
