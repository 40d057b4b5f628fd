/*
 * Runs the frame-hanging puzzle: frames are dragged from their start spots and hung on wall slots,
 * which are found by a UI raycast at the mouse position. Init records each frame's starting
 * anchored position; ResetDraggingFrame restores it, and HangDraggingFrame overwrites it with the
 * hung position. AssignHangedFrames shuffles which FrameID each slot expects, and IsMatchingSlot
 * compares that against the dragging frame. _draggingFrame is the shared state: StartDrag sets it,
 * ResetDraggingFrame clears it, and the grab, hang and match helpers assume it is set. CanSet and
 * Refresh both depend on no slot being under the pointer.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.HangFrame
{
	public partial class HangFrame : MiniGameBase, IRefreshable
	{
		/// <summary>
		/// Gr캐스트 레이 캐스터
		/// </summary>
		[SerializeField]
		public GraphicRaycaster _graphicRaycaster;

		/// <summary>
		/// 액자들
		/// </summary>
		[Space]
		[SerializeField]
		public Dictionary<int, FrameToHang> _frames;

		/// <summary>
		/// 액자 슬롯들
		/// </summary>
		[SerializeField]
		public Dictionary<FrameID, FrameSlot> _frameSlots;

		/// <summary>
		/// 액자 스프라이트들
		/// </summary>
		[Space]
		[SerializeField]
		public Dictionary<FrameID, Sprite> _frameSprites;

		/// <summary>
		/// 집기 효과음
		/// </summary>
		[Space]
		[SerializeField]
		public AudioClip _grapAudioClip;

		/// <summary>
		/// 걸기 효과음
		/// </summary>
		[SerializeField]
		public AudioClip _hangAudioClip;

		/// <summary>
		/// 원본 드래그중인 액자들의 위치들
		/// </summary>
		public readonly Dictionary<int, Vector2> OriginalDraggingFramePositions = new Dictionary<int, Vector2>();

		/// <summary>
		/// 드래그 오프셋..손가락은 누른 지점에서 드래그되어야 하므로
		/// </summary>
		public Vector2 _dragOffset;

		/// <summary>
		/// 드래그중인 액자
		/// </summary>
		public FrameToHang _draggingFrame;

		/// <summary>
		/// 걸린 액자들
		/// </summary>
		public readonly Dictionary<FrameID, FrameID> HangedFrames = new Dictionary<FrameID, FrameID>();

		public override string Name
		{
			get { return string.Empty; }
		}

		public override MiniGameType Type
		{
			get { return MiniGameType.HangFrame; }
		}

		public override string GuideText
		{
			get { return string.Empty; }
		}

		public override bool CanSet
		{
			get
			{
				return this.HasNoHitFrameSlot();
			}
		}

		// =========================================

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="miniGameID"></param>
		public override void Init(MiniGameID miniGameID)
		{
			base.Init(miniGameID);

			//원본 위치로 초기화
			foreach (var frame in this._frames)
			{
				// Taken before any frame moves, so these are the spots a cancelled drag snaps back
				// to.
				this.OriginalDraggingFramePositions[frame.Key] = frame.Value.RectTransform.anchoredPosition;
			}

			//초기화
			List<FrameID> frameIDs = this._frameSlots.Keys.ToList();
			int frameIndex = 0;
			foreach (var kvp in this._frames)
			{
				// Frames take slot keys in enumeration order, so there must be at least as many
				// slots as frames or this index runs past the list.
				FrameID frameID = frameIDs[frameIndex];
				frameIndex++;

				kvp.Value.Init(this, kvp.Key);
				kvp.Value.Init(frameID);
				kvp.Value._image.sprite = this.GetFrameSprite(frameID);
				kvp.Value.gameObject.SetActive(false);
				kvp.Value.SetActiveDragPoint(false);
			}

			//슬롯 초기화
			foreach (var keyValuePair in this._frameSlots)
			{
				keyValuePair.Value.Init(this, keyValuePair.Key);
			}

		}

		public Sprite GetFrameSprite(FrameID frameID)
		{
			Sprite frameSprite = this._frameSprites.GetValueOrDefault(frameID);
			return frameSprite;
		}

		public override async UniTask Ready()
		{
			await base.Ready();

			await WaitUntilBeginDirecting();
			await WaitUntilEndDirecting();

			//게임 확률 시작
			StartProbability();
		}

		public override void EndMiniGameProcess()
		{
			base.EndMiniGameProcess();
		}

		public void MiniGameLogic()
		{ }

		/// <summary>
		/// 드레그중인 액자 초기화
		/// </summary>
		public void ResetDraggingFrame()
		{
			if (this._draggingFrame == null)
			{
				return;
			}

			// Moves the frame to the first sibling and restores its saved anchored position,
			// relative to whatever parent it now has.
			this._draggingFrame.transform.SetSiblingIndex(0);
			this._draggingFrame.RectTransform.anchoredPosition = this.OriginalDraggingFramePositions[this._draggingFrame.ID];
			this._draggingFrame.SetActiveDragPoint(false);
			this._draggingFrame = null;
		}

		/// <summary>
		/// 드레그시작
		/// </summary>
		/// <param name="frame"></param>
		public void StartDrag(FrameToHang frame)
		{
			if (frame == null)
			{
				return;
			}

			this._draggingFrame = frame;
			// Uses the raycaster object's child count to push the frame to the end of the sibling
			// order, so it draws over the others while it is dragged.
			this._draggingFrame.transform.SetSiblingIndex(this._graphicRaycaster.transform.childCount - 1);
		}

		public bool Refresh()
		{
			if (this.HasNoHitFrameSlot())
			{
				this.Ready().Forget();

				return true;
			}

			return false;
		}

		// ================================================

		public void ClearHangedFrames()
		{
			this.HangedFrames.Clear();
		}

		public void AssignHangedFrames()
		{
			//갑이 부여되어 있는 프레임 초기화
			this.HangedFrames.Clear();

			// A random permutation of the slot keys: if slots A, B, C shuffle to C, A, B, then
			// slot A expects C, B expects A and C expects B, so each FrameID is expected exactly
			// once.
			List<FrameID> frameIDs = this._frameSlots.Keys.OrderBy(x => UnityEngine.Random.value).ToList();

			int frameCount = 0;
			foreach (var vals in this._frameSlots)
			{
				this.HangedFrames[vals.Key] = frameIDs[frameCount];
				frameCount++;
			}
		}

		public List<FrameSlot> GetHitFrameSlots()
		{
			PointerEventData eventData = new PointerEventData(EventSystem.current);
			eventData.position = InputManager.Instance.GetMousePos();

			// Raycast using the Graphics Raycaster and mouse click position
			List<RaycastResult> raycastResults = new List<RaycastResult>();

			// Collects every UI graphic under the pointer; the filter below keeps only results
			// whose object is one of the slots, ordered by that result's sortingOrder.
			this._graphicRaycaster.Raycast(eventData, raycastResults);

			// Filter out only UI elements
			UIentries uIentries = new UIentries
			{
				frameSlots = _frameSlots.Values
				.Where(x => { return raycastResults.Where(r => x.gameObject == r.gameObject).Any(); })
				.OrderBy(x => { return raycastResults.Where(r => x.gameObject == r.gameObject).FirstOrDefault().sortingOrder; })
				.ToList()
			};

			// if only one element in the uIentries.frameSlots is setted, return uIentries without performing the OrderBy operation
			if (uIentries.frameSlots.Count == 1)
			{
				return uIentries.frameSlots;
			}

			// draggin frame and frameSlot is same frameID, return frameSlot
			foreach (var val in uIentries.frameSlots)
			{
				// When several slots are hit, a slot whose FrameID equals the dragging frame's
				// FrameID wins on its own.
				if (this._draggingFrame != null && this._draggingFrame.FrameID == val.FrameID)
				{
					return new List<FrameSlot> { val };
				}
			}

			// if many frameSlots are hit, sort them by sorting order
			if (uIentries.frameSlots.Count > 1)
			{
				uIentries.frameSlots.Sort((a, b) => getSortingOrder(a).CompareTo(getSortingOrder(b)));
				return uIentries.frameSlots;
			}

			// Reached only when no slot is hit, so null means the pointer is over no slot;
			// HasNoHitFrameSlot relies on this.
			return null;

			int getSortingOrder(FrameSlot frameSlot)
			{
				return raycastResults.Where(r => frameSlot.gameObject == r.gameObject).FirstOrDefault().sortingOrder;
			}
		}

		public bool HasFrameSlots(ref UIentries uIentries)
		{
			if (uIentries.frameSlots == null || uIentries.frameSlots.Count == 0)
			{
				return false;
			}

			return true;
		}

		public bool IsHangableSlot(FrameSlot targetPart)
		{
			if (targetPart == null)
			{
				return false;
			}

			// True only for a non-null slot whose FrameID has an entry from AssignHangedFrames; it
			// does not check which frame that slot expects.
			if (!this.HangedFrames.ContainsKey(targetPart.FrameID))
			{
				return false;
			}

			if (!this.HangedFrames.TryGetValue(targetPart.FrameID, out FrameID partID))
			{
				return false;
			}

			return true;
		}

		public void HangDraggingFrame(ref UIentries uIentries)
		{
			AudioManager.Instance.PlayAudioClip(this._hangAudioClip, AudioManager.AudioType.SFX);
			// Uses the first hit slot, which after GetHitFrameSlots is either the matching slot or
			// the one with the lowest sortingOrder. The list must not be empty, and a frame must
			// be dragging.
			this._draggingFrame.RectTransform.SetParent(uIentries.frameSlots[0]._attachPoint, false);
			this._draggingFrame.RectTransform.anchoredPosition = new Vector2(0, 0);
			this._draggingFrame.transform.SetSiblingIndex(0);
			// The stored position is then overwritten with zero, so a later ResetDraggingFrame
			// leaves the frame centered on this slot's attach point instead of sending it back to
			// its start.
			this._draggingFrame.SetActiveDragPoint(false);
			//걸린 위치 저장
			this.OriginalDraggingFramePositions[this._draggingFrame.ID] = this._draggingFrame.RectTransform.anchoredPosition;
		}

		public bool IsMatchingSlot(FrameSlot targetPart)
		{
			//현재 붙어있는 파츠 확인
			if (!this.HangedFrames.TryGetValue(targetPart.FrameID, out FrameID partID))
			{
				return false;
			}

			// If slot A is mapped to C, only a dragging frame whose FrameID is C matches;
			// _draggingFrame must be set.
			if (partID != this._draggingFrame.FrameID)
			{
				return false;
			}

			return true;
		}

		public void GrabDraggingFrame()
		{
			AudioManager.Instance.PlayAudioClip(this._grapAudioClip, AudioManager.AudioType.SFX);
			this._draggingFrame.SetActiveDragPoint(true);
			// Shows the drag marker and moves the frame to the first sibling, reversing the
			// last-sibling order that StartDrag gave it.
			this._draggingFrame.transform.SetSiblingIndex(0);
		}

		public bool HasNoHitFrameSlot()
		{
			return this.GetHitFrameSlots() == null;
		}

		public void OnDragEnd()
		{

		}

		public void ContinueGame()
		{
			InGameManager.Instance.Set(InGameManager.GameContinueState.ConSistency);
		}

		// ================================================

		public struct UIentries
		{
			public List<FrameSlot> frameSlots;
		}
	}


}
