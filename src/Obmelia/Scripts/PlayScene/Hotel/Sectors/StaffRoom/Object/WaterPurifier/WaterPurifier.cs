/*
 * Holds the water purifier as a spot object with an empty and a normal variant, and Show chooses
 * between them by NeedRefill. Init links the empty variant back to this purifier. A FillingWater
 * completion event sets NeedRefill to false, which nothing here resets, and hides both variants.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Hotel.StaffRoom
{
    public class WaterPurifier : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField]
        public NormalWaterPurifier _normalWaterPurifier;
        [SerializeField]
        public EmptyWaterPurifier _emptyWaterPurifier;

        public bool NeedRefill { get; private set; } = true;
        public override bool Interactable { get; set; }

        public override void Init()
        {
            _emptyWaterPurifier.Init(this);
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe(MiniGameEvent.Complete, this, (MiniGameID miniGameID) =>
            {
                // Only the ID is compared, so every subscribed purifier reacts to any FillingWater
                // completion.
                if (miniGameID == MiniGameID.FillingWater)
                {
                    NeedRefill = false;
                    Hide();
                }
            });
        }

        public override void Show()
        {
            if (NeedRefill)
                _emptyWaterPurifier.Show();
            else
                _normalWaterPurifier.Show();
        }

        public override void Hide()
        {
            _normalWaterPurifier.Hide();
            _emptyWaterPurifier.Hide();
        }
    }
}
