/*
 * Plays the chair's Spine animation that matches whether the spaghetti game has started today,
 * both on Show and on each timely refresh.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class MioChair : SpotObject, ITimelyRefresh
    {
        public bool IsUsing => MiniGameUtility.IsTodayStart(MiniGameID.GAME_SPAGHETTI);

        public override void Show()
        {
            base.Show();

            RefreshTimely();
        }

        public void RefreshTimely()
        {
            SpineController.GetAnimationState(0)
                .SetAnimation(0, IsUsing ? 90 : 91, true);
        }
    }
}
