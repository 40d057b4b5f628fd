/*
 * A frame the player can drag in the hang-frame puzzle. HangFrame.Init gives it its dictionary key
 * as ID, gives it a FrameID taken in order from the slot keys, sets the matching sprite, and
 * leaves it hidden with its drag point off. Pressing it starts a drag through HangFrame only when
 * no frame is being dragged yet.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.HangFrame
{
	public partial class FrameToHang : MonoBehaviour, IInitializable<HangFrame, int>, IInitializable<FrameID>, IPointerDownHandler
	{
		/// <summary>
		/// 리트랜스폼
		/// </summary>
		[SerializeField]
		public RectTransform _rectTransform;
		/// <summary>
		/// 이미지
		/// </summary>
		[SerializeField]
		public Image _image;

		/// <summary>
		/// 드래그 포인트
		/// </summary>
		[SerializeField]
		public GameObject _dragPoint;

		/// <summary>
		/// 액자
		/// </summary>
		public HangFrame _hangFrame;

		/// <summary>
		/// 액자번호
		/// </summary>
		public int _id;

		/// <summary>
		/// 아이디
		/// </summary>
		public FrameID _frameID;

		public RectTransform RectTransform
		{
			get
			{
				return this._rectTransform;
			}
		}
		public int ID
		{
			get { return this._id; }
			set
			{
				this._id = value;
			}
		}

		public FrameID FrameID
		{
			get { return this._frameID; }
			set
			{
				this._frameID = value;
			}
		}

		// =================================

		public void Init(HangFrame cleanTable, int id)
		{
			this._hangFrame = cleanTable;
			this.ID = id;
		}

		public void Init(FrameID frameID)
		{
			this.FrameID = frameID;
		}

		public void SetActiveDragPoint(bool isActive)
		{
			this._dragPoint.SetActive(isActive);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// This check stops a second press from replacing a frame that is already being
			// dragged.
			if (this._hangFrame._draggingFrame == null)
			{
				this._hangFrame.StartDrag(this);
			}
		}
	}
}
