/*
 * Sets the chair by time of day. IsUsing holds at every time except Morning and Noon and enables
 * the chair animator. Otherwise the animator is disabled: Show leaves the sprite flipped, while
 * RefreshTimely leaves it unflipped.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public partial class AsamiRoomChair : SpotObject, ITimelyRefresh
    {
        public bool IsUsing => TimeUtility.CurrentTime is not (TimeID.Morning or TimeID.Noon);

        public override void Show()
        {
            if (IsUsing)
            {
                _animator.enabled = true;
            }
            else
            {
                _animator.enabled = false;
                _chairRenderer.flipX = true;
            }
        }

        public void RefreshTimely()
        {
            if (IsUsing)
            {
                _chairRenderer.flipX = true;
                _animator.enabled = true;
            }
            else
            {
                _animator.enabled = true;
                _chairRenderer.flipX = false;
                _animator.enabled = false;
            }
        }
    }
}
