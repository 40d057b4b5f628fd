/*
 * Shows either the normal or the broken bulb, depending on mini-game clear flags. Init subscribes
 * RefreshBulb to several completion events so that the choice is made again as games finish. Show
 * runs the same choice with a default id, and Hide or disabling Interactable turns both variants
 * off.
 */
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    public class Bulb : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalBulb _normalBulb;
        [SerializeField] public BrokenBulb _brokenBulb;

        /// <summary>
        /// True only when all seven mini-games are cleared. If any one of them is still uncleared,
        /// the normal bulb is shown instead.
        /// </summary>
        public bool NeedFix => GD.ObserverData.MiniGameClear[MiniGameID.PostersCoverScreen] &&
                               GD.ObserverData.MiniGameClear[MiniGameID.UnidentifiedBloodFromDoor] &&
                               GD.ObserverData.MiniGameClear[MiniGameID.Room1Release] &&
                               GD.ObserverData.MiniGameClear[MiniGameID.RoomA2AnswerThePhone] &&
                               GD.ObserverData.MiniGameClear[MiniGameID.ChildDeathMark] &&
                               GD.ObserverData.MiniGameClear[MiniGameID.Exposition] &&
                               GD.ObserverData.MiniGameClear[MiniGameID.ConnectBioelectricityPump];

        public override bool Interactable
        {
            get => base.Interactable;
            set
            {
                // Disabling hides both variants, but re-enabling shows neither until Show runs.
                base.Interactable = value;

                if (!value)
                {
                    _normalBulb.Hide();
                    _brokenBulb.Hide();
                }
            }
        }

        public void Init()
        {
            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe(ObserverEvent.OnCompleteFrontDoorFixMiniGame, RefreshBulb);

            Observer.Subscribe(ObserverEvent.OnCompleteRoomA2PhoneMiniGame, RefreshBulb);
            Observer.Subscribe(ObserverEvent.OnCompletePeopleDeathMarkMiniGame, RefreshBulb);
            Observer.Subscribe(ObserverEvent.OnCompleteWarehouseMiniGame, RefreshBulb);
        }

        /// <summary>
        /// The choice depends only on NeedFix, never on miniGameID, which is why Show can pass
        /// default(MiniGameID).
        /// </summary>
        public void RefreshBulb(MiniGameID miniGameID)
        {
            if (NeedFix)
            {
                _normalBulb.Hide();
                _brokenBulb.Show();
            }
            else
            {
                _normalBulb.Show();
                _brokenBulb.Hide();
            }
        }

        public override void Show()
        {
            RefreshBulb(default(MiniGameID));
        }

        public override void Hide()
        {
            _normalBulb.Hide();
            _brokenBulb.Hide();
        }
    }
}
