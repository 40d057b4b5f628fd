/*
 * Marks one place a frame can hang: HangFrame.Init gives each slot its own dictionary key as
 * FrameID, GetHitFrameSlots finds it by raycast, and HangDraggingFrame re-parents the frame under
 * AttachPoint at a zero offset.
 */
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.HangFrame
{
	public class FrameSlot : MonoBehaviour, IInitializable<HangFrame, FrameID>
	{
		/// <summary>
		/// 부착지점
		/// </summary>
		[SerializeField]
		public Transform _attachPoint;

		/// <summary>
		/// 액자
		/// </summary>
		public HangFrame _hangFrame;

		/// <summary>
		/// 아이디
		/// </summary>
		public FrameID _frameID;

		public FrameID FrameID
		{
			get { return this._frameID; }
			set
			{
				this._frameID = value;
			}
		}

		public Transform AttachPoint
		{
			get { return this._attachPoint; }
		}

		// =================================

		public void Init(HangFrame hangFrame, FrameID frameID)
		{
			this._hangFrame = hangFrame;
			this.FrameID = frameID;
		}
	}
}
