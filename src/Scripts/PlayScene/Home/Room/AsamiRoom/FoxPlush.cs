/*
 * Shows either the clean or the messy plush, depending on whether the plush-cleaning mini game has
 * been passed. Init gives the messy child this object, chooses which child to show and subscribes
 * to mini game results. Finishing the cleaning game then re-evaluates that choice.
 */
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public class FoxPlush : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalFoxPlush _normalFoxPlush;
        [SerializeField] public MessFoxPlush _messFoxPlush;

        public bool NeedClean => !MiniGameManager.Instance.IsPassing(MiniGameID.AsamiRoomRedDot__CleanFoxPlush);

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                // Passed on because hover and click are handled on the messy child.
                _messFoxPlush.Interactable = value;
            }
        }

        public void Init()
        {
            _messFoxPlush.Init(this);

            Show();

            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            EventManager.Subscribe(EventManager.EventKey.OnMiniGameFinished, (Action<MiniGameID>)OnMiniGameFinished, this);
        }

        public override void Show()
        {
            if (NeedClean)
            {
                _normalFoxPlush.Hide();
                _messFoxPlush.Show();
            }
            else
            {
                _normalFoxPlush.Show();
                _messFoxPlush.Hide();
            }
        }

        public override void Hide()
        {
            _normalFoxPlush.Hide();
            _messFoxPlush.Hide();
        }

        public void OnMiniGameFinished(MiniGameID miniGameID)
        {
            if (miniGameID is not MiniGameID.AsamiRoomRedDot__CleanFoxPlush)
                return;

            // Re-shows only once the messy plush's bubble is also Cleaned; otherwise the messy
            // plush stays as it is.
            if (_messFoxPlush._bubble.ConversationState is not ConversationState.Cleaned)
                return;

            Show();
        }
    }
}
