/*
 * Interactive open-refrigerator view that takes the current time from its Refrigerator to choose
 * between time-of-day sprites and fixed dark sprites. Show and Hide set the resting sprite, hover
 * swaps in a highlight only while the light is on, and a click awaits ObjectPopupAsync.Show before
 * hiding the bubble.
 */
using System.Linq;
using Obmelia.GameSystem;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class OpenedRefrigerator : MonoBehaviour, IShowable, IInitializable<Refrigerator>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        [SerializeField] public Sprite _normalDarkSprite;
        [SerializeField] public Sprite _highlightDarkSprite;
        [SerializeField, Space] public InteractBubble _bubble;

        public Refrigerator _refrigerator;
        public bool _interactable;

        #region Properties
        /// <summary>
        /// This is an equality test against Night and LateNight, so a combined flag value that
        /// merely contains one of them still counts as lit.
        /// </summary>
        public bool IsLightOn => _refrigerator.cc.time is  not (TimeID.Night or TimeID.LateNight);

        public Sprite NormalSprite
        {
            get
            {
                TimeID currentTime = _refrigerator.cc.time;

                #region local methods
                bool IsTrue(TimeID time) => currentTime.HasFlag(time);
                bool IsTimeZoneMet(TimeID timeID) => _normalSprites.AsTable().Keys.Cast<TimeID>().Contains(timeID);
                #endregion

                // An exact key first, else the first key whose bits are all in the current time;
                // First throws InvalidOperationException when no key matches.
                return _normalSprites[IsTimeZoneMet(currentTime) ? currentTime : _normalSprites.AsTable().Keys.ToArray().First(IsTrue)];
            }
        }

        public Sprite HighlightSprite
        {
            get
            {
                TimeID currentTime = _refrigerator.cc.time;

                #region local methods
                bool IsTrue(TimeID time) => currentTime.HasFlag(time);
                bool IsTimeZoneMet(TimeID timeID) => _highlightSprites.AsTable().Keys.Cast<TimeID>().Contains(timeID);
                #endregion

                return _highlightSprites[IsTimeZoneMet(currentTime) ? currentTime : _highlightSprites.AsTable().Keys.ToArray().First(IsTrue)];
            }
        }

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
            }
        }
        #endregion

        #region Core
        public void Init(Refrigerator refrigerator) => _refrigerator = refrigerator;
        #endregion

        #region Show and Hide
        /// <summary>
        /// In the dark, the resting sprite is the fixed dark one instead of a table lookup; Hide
        /// sets it too, so a highlight does not survive to the next Show.
        /// </summary>
        public void Show() { _spriteRenderer.sprite = IsLightOn ? NormalSprite : _normalDarkSprite; gameObject.SetActive(true); }
        public void Hide() { _spriteRenderer.sprite = IsLightOn ? NormalSprite : _normalDarkSprite; gameObject.SetActive(false); }
        #endregion

        #region Event
        /// <summary>
        /// Returns early when the light is off, so the dark sprite is never replaced by a highlight
        /// and no bubble shows.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable) { return; }

            if (!IsLightOn) { return; }

            _bubble.Show();
            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Interactable) { return; }

            if (!IsLightOn) { return; }

            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        /// <summary>
        /// Once the popup task completes, the bubble is hidden and the flag is set to true, so the
        /// view stays clickable.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable) { return; }

            await ObjectPopupAsync.Show("_openedRefrigerator");

            _bubble.Hide();

            Interactable = true;
        }
        #endregion
    }
}
