/*
 * Drives a pot spot object whose sprites depend on the home's time of day: hovering highlights it
 * and shows its bubble, clicking in the day runs a wake-up dialog, and clicking at any other time
 * runs the Sawako_FurikoshiSatoru mini game flow. Interaction is turned off for the duration of
 * either awaited flow and restored afterwards, and the end of that mini game hides the pot.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GameComponent;
using Obmelia.UI;
using Obmelia.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.SecondFloor
{
    public class LittlePot : SpotObject, ISubscriber, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        
        [Space]
        [SerializeField] public InteractBubble _bubble;

        public Sprite NormalSprite => _normalSprites[_home.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[_home.CurrentTime];
        
        /// <summary>
        /// True only at night while the mini game is not yet cleared.
        /// </summary>
        public bool NeedClean => _home.CurrentTime == TimeID.Night
                                 && MiniGameDataSaveLoader.Instance.IsClear(MiniGameID.Sawako_FurikoshiSatoru) == false;

        public bool _interactable;

        #region Interactable

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                // Only a real change hides the bubble and swaps the sprite between the highlight
                // and normal variants for the current time.
                if (_interactable != value)
                {
                    _interactable = value;

                    _bubble.Hide();

                    _spriteRenderer.sprite =
                        _interactable ? _highlightSprites[_home.CurrentTime] : _normalSprites[_home.CurrentTime];
                }
            }
        }

        #endregion

        #region Subscribe

        public void SubscribeObserver()
        {
            // Removing before adding keeps repeated calls from leaving the handler registered more
            // than once.
            HomeBackgroundManager.Instance.RemoveListener<MiniGameID>(MessageString.MiniGame_On_End, OnMiniGameEnd);

            HomeBackgroundManager.Instance.AddListener<MiniGameID>(MessageString.MiniGame_On_End, OnMiniGameEnd);
        }

        public void OnMiniGameEnd(MiniGameID miniGameID)
        {
            switch (miniGameID)
            {
                case MiniGameID.Sawako_FurikoshiSatoru:
                    Hide();
                    break;
            }
        }
        

        #endregion

        #region Interact

        public void OnPointerEnter(PointerEventData eventData)
        {
            // While the time indicator button is long-pressed, hover feedback is suppressed; exit
            // is gated the same way so the pair stays symmetric.
            if (TimeIndicatorButtonManager.Instance.IsTimeIndicatorButtonLongPress) return;

            _spriteRenderer.sprite = HighlightSprite;

            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (TimeIndicatorButtonManager.Instance.IsTimeIndicatorButtonLongPress) return;

            _spriteRenderer.sprite = NormalSprite;

            _bubble.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable == false) return;

            // This branch reads the time from TimeIndicator, while the sprites read it from _home.
            if (TimeIndicator.Instance.CurrentTime == TimeID.Day)
            {
                _bubble.Hide();

                UnInteract();

                var bubbleInfo = _home.HomeDialogDataSO.GetInteractBubbleInfo(BubbleContentID.WakeUp_Sleepy_03, false);

                var wakeUpDialog = await WakeUpAsamiFlow.Instance.StartBubbleDialog_WakeUp_Sleepy_03(bubbleInfo);

                // If the dialog returns false, interaction is restored without showing the bubble
                // again.
                if (wakeUpDialog == false)
                {
                    Interactable = true;
                    return;
                }

                _bubble.Show();

                Interactable = true;
                
                return;
            }

            _bubble.Hide();

            UnInteract();

            // Interaction stays off until the mini game flow's task completes.
            await MiniGameFlow_SawakoFurikoshiSatoru.Instance.Execute();

            _bubble.Show();

            Interactable = true;
        }

        #endregion
    }
}
