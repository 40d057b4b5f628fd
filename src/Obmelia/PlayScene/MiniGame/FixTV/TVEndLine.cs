/*
 * Acts as one socket of the TV wire puzzle. FixTV.Init gives it an ID and then a color, and the
 * color picks its sprite from FixTV's base or stretch sprite tables. Hovering over it while a
 * start line of the same color is being dragged makes it FixTV's target and shows its attach
 * marker, and leaving clears the target. The sprite also records connection state, because
 * FixTV.CanConnect treats a stretch sprite as already connected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FixTV
{
	public class TVEndLine : MonoBehaviour, IInitializable<FixTV, int>, IInitializable<LineColor>, IPointerEnterHandler, IPointerExitHandler
	{
		/// <summary>
		/// 엔드라인 이미지
		/// </summary>
		[SerializeField]
		public Image _image;

		/// <summary>
		/// 붙어야 하는 위치
		/// </summary>
		[SerializeField]
		public Transform _attachPoint;

		/// <summary>
		/// 픽스 tv
		/// </summary>
		public FixTV _fixTV;
		/// <summary>
		/// 아이디
		/// </summary>
		public int _id;
		/// <summary>
		/// 라인 컬러
		/// </summary>
		public LineColor _color;

		public int ID
		{
			get { return this._id; }
			set
			{
				this._id = value;
			}
		}

		public LineColor Color
		{
			get { return this._color; }
			set
			{
				this._color = value;
			}
		}

		// ================================

		public Transform AttachPoint
		{
			get { return this._attachPoint; }
		}

		// ================================

		public void Init(FixTV fixTV, int id)
		{
			this._fixTV = fixTV;
			this.ID = id;
		}

		/// <summary>
		/// Must run after Init(FixTV, int), because it reads _fixTV; FixTV.Init calls the two
		/// overloads in that order.
		/// </summary>
		public void Init(LineColor color)
		{
			this.Color = color;
			this._image.sprite = this._fixTV.GetBaseSprite(this.Color);
		}

		public void SetConnect(bool isConnected)
		{
			// Both tables are read by indexer, so the color needs an entry in each or this throws.
			this._image.sprite = isConnected ? this._fixTV._stretchSprites[this.Color] : this._fixTV._baseSprites[this.Color];
		}

		public void SetActiveAttatchPoint(bool isActive)
		{
			// The first child of the attach point is the marker shown while this socket is the
			// target.
			this._attachPoint.GetChild(0).gameObject.SetActive(isActive);
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			//드패그중인 스타트라인 없는경우
			if (this._fixTV._draggingStartLine == null)
			{
				return;
			}

			//같은 색이 아닌 경우
			if (this.Color != this._fixTV._draggingStartLine.Color)
			{
				return;
			}
			//설정
			this._fixTV.SetEndLine(this);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			//드레그 중인 엔드라인이 없는경우
			if (this._fixTV._targetEndLine == null)
			{
				return;
			}

			//해제
			this._fixTV._targetEndLine.SetActiveAttatchPoint(false);
			// Clears whichever end line is the current target, which need not be this one.
			this._fixTV._targetEndLine = null;
		}
	}
}
