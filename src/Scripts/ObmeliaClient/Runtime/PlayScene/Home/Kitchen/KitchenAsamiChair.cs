/*
 * Enables the chair's collider and Spine graphic only while Asami is alive. The check runs both on
 * Show and on each timely refresh.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class KitchenAsamiChair : SpotObject, ITimelyRefresh
    {
        public bool IsUsing => GameEntry.Data.IsAlive(CharacterID.Asami) == false;

        public override void Show()
        {
            var isUsing = IsUsing;

            BoxCollider2D.enabled = isUsing == false;
            SkeletonGraphic.enabled = isUsing == false;
        }

        public void RefreshTimely()
        {
            var isUsing = IsUsing;

            BoxCollider2D.enabled = isUsing == false;
            SkeletonGraphic.enabled = isUsing == false;
        }
    }
}
