/*
 * Moves the chair by a serialized offset while the spaghetti game has started today, and back to
 * its Init-time local position otherwise.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class TakaneChair : SpotObject, IInitializable
    {
        [SerializeField] public Vector3 _offset;
        public Vector3 _originalLocalPosition;
        public bool IsUsing => MiniGameUtility.IsTodayStart(MiniGameID.GAME_SPAGHETTI);

        public void Init()
        {
            _originalLocalPosition = transform.localPosition;
        }

        public override void Show()
        {
            base.Show();

            // Init must have run first. For example, an original position of (1,0,0) with an
            // offset of (0,0.2,0) gives (1,0.2,0).
            transform.localPosition = IsUsing
                ? _originalLocalPosition + _offset
                : _originalLocalPosition;
        }
    }
}
