/*
 * Refrigerator spot object that swaps between a closed and an opened child. Making it interactable
 * hides the closed child and passes the flag to the opened one. Clearing the Alcohol mini-game
 * registers the cloth in the 20Hotel group.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public class HotelRefrigerator : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalHotelRefrigerator _normalHotelRefrigerator;
        [SerializeField] public OpenedHotelRefrigerator _openedHotelRefrigerator;

        public bool NeedClean => _openedHotelRefrigerator.gameObject.activeSelf;

        public override bool Interactable
        {
            // Only the opened child counts, so this reads false if that child was inactive when
            // enabled.
            get => _openedHotelRefrigerator.Interactable;
            set
            {
                _normalHotelRefrigerator.gameObject.SetActive(!value);

                if (value)
                {
                    _openedHotelRefrigerator.Interactable = true;
                }
                else
                {
                    _openedHotelRefrigerator.Interactable = false;
                }
            }
        }

        public void Init()
        {
            _openedHotelRefrigerator.Init(this);
        }

        public void SubscribeObserver()
        {
            // Assignment replaces any earlier callback rather than adding to it.
            _clickCallback = () =>
            {
                _openedHotelRefrigerator.Show();
            };
        }

        public void OnMiniGameCleared(MiniGameID miniGameID)
        {
            switch (miniGameID)
            {
                case MiniGameID.Alcohol:

                    _hotel._20Hotel._cloth.RegisterShowability();

                    break;
            }
        }

        public override void Show()
        {
            gameObject.SetActive(true);

            // Show keeps the opened child hidden; only the Interactable setter toggles the closed
            // one.
            _openedHotelRefrigerator.gameObject.SetActive(false);
        }

        public override void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
