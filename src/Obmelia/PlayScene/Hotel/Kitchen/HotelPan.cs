/*
 * Pan spot object built from a normal and a dirty child. It passes itself to both in Init and
 * treats them as one for interactability. A click on the dirty pan runs the callback that shows
 * the normal pan. Using an item hides the normal pan again and registers follow-up objects in the
 * 20Hotel group.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public class HotelPan : SpotObject, IInitializable, IPlayDataApply, ISubscriber
    {
        [SerializeField] public NormalHotelPan _normalHotelPan;
        [SerializeField] public DirtyHotelPan _dirtyHotelPan;

        public bool NeedTurnOff => _normalHotelPan.gameObject.activeSelf;

        public override bool Interactable
        {
            // True only when both children hold their flag; a child that was inactive when enabled
            // stays false and makes this false.
            get => _normalHotelPan.Interactable && _dirtyHotelPan.Interactable;
            set
            {
                if (value)
                {
                    _normalHotelPan.Interactable = true;
                    _dirtyHotelPan.Interactable = true;
                }
                else
                {
                    _normalHotelPan.Interactable = false;
                    _dirtyHotelPan.Interactable = false;
                }
            }
        }

        public void Init()
        {
            _normalHotelPan.Init(this);
            _dirtyHotelPan.Init(this);
        }

        public void ApplyPlayData()
        {

        }

        public void SubscribeObserver()
        {
            // Adds to the callback, so each call adds another handler that shows the normal pan.
            _clickCallback += () =>
            {
                _normalHotelPan.Show();
            };
        }

        public void OnItemUsed(ItemID itemID)
        {
            _normalHotelPan.gameObject.SetActive(false);

            _hotel._20Hotel._knife.RegisterShowability();

            switch (itemID)
            {
                // Item_5020 also registers the onion and both dirty pots; every item registers the
                // knife.
                case ItemID.Item_5020:

                    _hotel._20Hotel._onion.RegisterShowability();
                    _hotel._20Hotel._dirtyPot01.RegisterShowability();
                    _hotel._20Hotel._dirtyPot02.RegisterShowability();

                    break;
            }
        }

        public void OnMiniGameCleared(MiniGameID miniGameID)
        {
        }

        public override void Show()
        {
            gameObject.SetActive(true);

            _normalHotelPan.Show();
        }

        public override void Hide()
        {
            gameObject.SetActive(false);

            _normalHotelPan.Hide();
            _dirtyHotelPan.Hide();
        }
    }
}
