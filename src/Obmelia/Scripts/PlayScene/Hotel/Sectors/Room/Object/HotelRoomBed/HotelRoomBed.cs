/*
 * Holds one bed as a spot object with a dirty and a clean variant, and Show draws whichever one
 * NeedClean selects. Init hands this bed to the dirty variant. A BedCleaning completion event sets
 * NeedClean to false, which nothing here sets back, and then hides both variants.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Hotel.Room
{
    public class HotelRoomBed : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField]
        public NormalHotelRoomBed _normalHotelRoomBed;
        [SerializeField]
        public DirtyHotelRoomBed _dirtyHotelRoomBed;

        public bool NeedClean { get; private set; } = true;
        public override bool Interactable { get; set; }

        public override void Init()
        {
            _dirtyHotelRoomBed.Init(this);
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe(MiniGameEvent.Complete, this, (MiniGameID miniGameID) =>
            {
                // Only the mini-game ID is checked, so every subscribed bed reacts to any
                // BedCleaning completion.
                if (miniGameID == MiniGameID.BedCleaning)
                {
                    NeedClean = false;
                    Hide();
                }
            });
        }

        public override void Show()
        {
            if (NeedClean)
                _dirtyHotelRoomBed.Show();
            else
                _normalHotelRoomBed.Show();
        }

        public override void Hide()
        {
            _normalHotelRoomBed.Hide();
            _dirtyHotelRoomBed.Hide();
        }
    }
}
