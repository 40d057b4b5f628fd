/*
 * Drives a clickable spot whose speech bubble text depends on which of five sprites from the
 * linked FisherHouseUI is currently on the object's image. Init must run first because it enables
 * interaction, hides the bubble and initializes that UI. Hovering toggles the bubble and calls the
 * base highlight. Clicking re-runs Show, which refreshes the bubble text.
 */
using Obmelia.Common;
using Obmelia.PlayScene.Beach.MainSector;
using Obmelia.PlayScene.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.FishingSector
{
    public partial class FishingSectorOldMan : SpotObject, IInitializable, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public FisherHouseUI _fisherHouseUI;

        [Space, SerializeField]
        public InteractBubble _bubble;

        /// <summary>
        /// Backing field for Interactable; every pointer handler returns at once while it is false,
        /// so nothing responds until Init sets it.
        /// </summary>
        public bool _interactable;

        public override bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public void Init()
        {
            _interactable = true;

            _bubble.HideInstantly();
            _bubble.gameObject.SetActive(false);

            _fisherHouseUI.Init();
        }

        public override void Show()
        {
            base.Show();

            RefreshTimely();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            // Hover is ignored unless the UI manager reports its base sorting order, so the bubble
            // stays hidden while any other order is current.
            if (UIManager.GetSortingOrder() != UIManager.BaseSortingOrder)
            {
                return;
            }

            _bubble.gameObject.SetActive(true);
            base.Highlight();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            if (UIManager.GetSortingOrder() != UIManager.BaseSortingOrder)
            {
                return;
            }

            // If the pointer leaves while the highlight tween is still active, the handler returns
            // early: the bubble stays visible and the second Highlight call is skipped.
            if (_highlightTweener != null && _highlightTweener.active is true)
            {
                return;
            }

            _bubble.gameObject.SetActive(false);
            base.Highlight();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            Show();
        }

        public void RefreshTimely()
        {
            // Compares the current sprite by reference against the five UI sprites in order. If
            // none matches, Show is not called and the bubble keeps whatever text it had before.
            if (_objectImage.sprite == _fisherHouseUI._image1)
            {
                _bubble.Show("어부님, 몸 많이 아프신 것 같아요");
            }
            else if (_objectImage.sprite == _fisherHouseUI._image2)
            {
                _bubble.Show("오늘은 물고기 상태가 별로네요");
            }
            else if (_objectImage.sprite == _fisherHouseUI._image3)
            {
                _bubble.Show("낚시 하기 좋은 날이에요");
            }
            else if (_objectImage.sprite == _fisherHouseUI._image4)
            {
                _bubble.Show("다 낚았어요\n-12시에 초기화 됩니다-");
            }
            else if (_objectImage.sprite == _fisherHouseUI._image5)
            {
                _bubble.Show("야간 개장중..");
            }
        }
    }
}
