/*
 * Holds the staff-room table as a spot object with a dirty and a normal variant, and Show picks
 * one by NeedClean. Init links the dirty variant back to this table. A DishesSorting completion
 * event sets NeedClean to false, which nothing here resets, and hides both variants.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Hotel.StaffRoom
{
    public class StaffRoomTable : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField]
        public NormalStaffRoomTable _normalStaffRoomTable;
        [SerializeField]
        public DirtyStaffRoomTable _dirtyStaffRoomTable;

        public bool NeedClean { get; private set; } = true;
        public override bool Interactable { get; set; }

        public override void Init()
        {
            _dirtyStaffRoomTable.Init(this);
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe(MiniGameEvent.Complete, this, (MiniGameID miniGameID) =>
            {
                // Matches on the ID alone, so every subscribed table responds to any DishesSorting
                // completion.
                if (miniGameID == MiniGameID.DishesSorting)
                {
                    NeedClean = false;
                    Hide();
                }
            });
        }

        public override void Show()
        {
            if (NeedClean)
                _dirtyStaffRoomTable.Show();
            else
                _normalStaffRoomTable.Show();
        }

        public override void Hide()
        {
            _normalStaffRoomTable.Hide();
            _dirtyStaffRoomTable.Hide();
        }
    }
}
