/*
 * Swaps a pot's sprite by the current TimeID and pointer hover, and starts a mini-game on click.
 * _interactable gates hover highlighting and clicks; Init stores the Pot and resets to the normal
 * look, and a click runs the popup flow.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public class DryPot : MonoBehaviour, IShowable, IInitializable<Pot>, IPointerEnterHandler, IPointerExitHandler,
        IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;

        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [SerializeField] [Space] public InteractBubble _bubble;

        public Pot _pot;
        public bool _interactable;

        /// <summary>
        /// Read each time from the current TimeID, so the sprite follows time changes; a missing
        /// key yields null.
        /// </summary>
        public Sprite NormalSprite => _normalSprites.TryGetValue(PublicDataModel.instance.UserData.CurrentTime,
            out Sprite sprite)
            ? sprite
            : null;

        public Sprite HighlightSprite => _highlightSprites.TryGetValue(PublicDataModel.instance.UserData.CurrentTime,
            out Sprite sprite)
            ? sprite
            : null;

        public bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        #region IInitializable

        /// <summary>
        /// Hide here sets the normal sprite and hides the bubble; _pot must be set before a click,
        /// which calls ShowText on it.
        /// </summary>
        public void Init(Pot pot)
        {
            _pot = pot;

            Hide();
        }

        #endregion

        #region IShowable

        public void Show()
        {
            _spriteRenderer.sprite = HighlightSprite;
        }

        public void Hide()
        {
            _spriteRenderer.sprite = NormalSprite;
            _bubble.Hide();
        }

        #endregion

        #region IPointerEnterHandler

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable == false)
            {
                return;
            }

            Show();
            _bubble.Show();
        }

        #endregion

        #region IPointerExitHandler

        /// <summary>
        /// Not gated by _interactable, so leaving resets the look even after a click disabled the
        /// pot.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            Hide();
        }

        #endregion

        #region IPointerClickHandler

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable == false)
            {
                return;
            }

            // Cleared before the await so further clicks return early while the popup is open;
            // only a false popup result sets it back.
            _interactable = false;
            _bubble.Hide();
            _pot.ShowText(0);

            // Night and Spring give Dust, Summer and Autumn give Spider; any other TimeID throws.
            MiniGameID miniGameID = PublicDataModel.instance.UserData.CurrentTime switch
            {
                TimeID.NightTime => MiniGameID.Dust,
                TimeID.SpringTime => MiniGameID.Dust,
                TimeID.SummerTime => MiniGameID.Spider,
                TimeID.AutumnTime => MiniGameID.Spider,
                _ => throw new ArgumentOutOfRangeException()
            };
            if (await MiniGamePopup.OpenLeaveGuestRoomMiniGameAsync(miniGameID) == false)
            {
                _interactable = true;
                return;
            }

            // Reached only on a true result: the mini-game is ended before text 1 shows and the
            // mission callback runs.
            EnvironmentManager.instance.ActiveMiniGame.StateMachine.RequestStateChange(MiniGameState.GameOver);

            _pot.ShowText(1);

            PublicDataModel.instance.UserData.CurrentMission.OnCompletedWateringSun();
        }

        #endregion
    }
}
