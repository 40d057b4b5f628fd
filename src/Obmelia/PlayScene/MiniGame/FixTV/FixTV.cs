using Cysharp.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.FixTV
{
	public partial class FixTV : MiniGameBase, IRefreshable
	{
		/// <summary>
		///  캔버스
		/// </summary>
		[Space]
		[SerializeField]
		public Canvas _canvas;

		/// <summary>
		/// 연결된 라인 부모
		/// </summary>
		[Space]
		[SerializeField]
		public Transform _connectedLineParent;

		/// <summary>
		/// 끊어진 라인 부모
		/// </summary>
		[SerializeField]
		public Transform _disconnectedLineParent;

		/// <summary>
		/// 스타트 라인
		/// </summary>
		[SerializeField]
		public Dictionary<int, TVStartLine> _tvStartLines;

		/// <summary>
		/// 엔드 라인들
		/// </summary>
		[SerializeField]
		public Dictionary<int, TVEndLine> _tvEndLines;

		/// <summary>
		/// 베이스 스트라이트
		/// </summary>
		[Space]
		[SerializeField]
		public Dictionary<LineColor, Sprite> _baseSprites;

		/// <summary>
		/// 스트레치 스프라이트들
		/// </summary>
		[SerializeField]
		public Dictionary<LineColor, Sprite> _stretchSprites;

		/// <summary>
		/// 집기 효과음..스프라이트에서도 씀
		/// </summary>
		[Space]
		[SerializeField]
		public AudioClip _grapAudioClip;

		/// <summary>
		/// 연결 효과음
		/// </summary>
		[SerializeField]
		public AudioClip _connectAudioClip;

		/// <summary>
		/// 드래그중인 스타트라인
		/// </summary>
		public TVStartLine _draggingStartLine;
		/// <summary>
		/// 타겟엔드라인
		/// </summary>
		public TVEndLine _targetEndLine;

		/// <summary>
		/// 연결된 라인들
		/// </summary>
		public readonly Dictionary<int, int> ConnectedIDs = new Dictionary<int, int>();

		public override string Name
		{
			get { return string.Empty; }
		}

		public override MiniGameType Type
		{
			get { return MiniGameType.FixTV; }
		}

		public override string GuideText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// On success IsAllConnected also sets the shared count to 4, so reading this property can
		/// change state.
		/// </summary>
		public override bool CanSet
		{
			get
			{
				return this.IsAllConnected();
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

			//스타트 라인 초기화
			foreach (var keyValuePair in this._tvStartLines)
			{
				keyValuePair.Value.Init(this, keyValuePair.Key);
			}

			//엔드 라인들 랜덤으로 섞고 초기화
			List<TVEndLine> endLines = this._tvEndLines.Values
				.OrderBy(x => UnityEngine.Random.value)
				.ToList();

			// The map is rebuilt because every socket gets a new key below.
			this._tvEndLines.Clear();

			// The socket at sibling index i takes the id and colour of the i-th plug in
			// enumeration order, so each socket's key equals its plug's id. ElementAt throws
			// unless there are at least as many plugs as sockets.
			for (int i = 0; i < endLines.Count; i++)
			{
				TVEndLine endLine = endLines[i];

				int endLineID = this._tvStartLines.ElementAt(i).Key;
				LineColor endLineColor = this._tvStartLines.ElementAt(i).Value.Color;
				endLine.Init(this, endLineID);
				endLine.Init(endLineColor);
				this._tvEndLines[endLineID] = endLine;

				endLine.transform.SetSiblingIndex(i);
			}

		}

		public Sprite GetBaseSprite(LineColor color)
		{
			// Returns null when the colour has no entry.
			Sprite baseSprite = this._baseSprites.GetValueOrDefault(color);
			return baseSprite;
		}

		public Sprite GetStretchSprite(LineColor color)
		{
			Sprite stretchSprite = this._stretchSprites.GetValueOrDefault(color);
			return stretchSprite;
		}

		public override async UniTask Ready()
		{
			await base.Ready();

			// Probability starts only after both directing phases finish.
			await WaitUntilBeginDirecting();
			await WaitUntilEndDirecting();

			//게임 확률 시작
			StartProbability();
		}

		public override void EndMiniGameProcess()
		{
			base.EndMiniGameProcess();
		}

		/// <summary>
		/// 미니게임 로직
		/// </summary>
		public void MiniGameLogic()
		{ }

		/// <summary>
		/// 드레그중인 스타트 라인 되돌리기
		/// </summary>
		public void ResetDraggingStartLine()
		{
			//현재 드래그중인 라인이 없는경우
			if (this._draggingStartLine == null || this._tvStartLines.ContainsKey(this._draggingStartLine.ID))
			{
				return;
			}

			//드래그중인 라인 리셋
			int tempID = this._draggingStartLine.ID;

			// A plug missing from _tvStartLines is the one mid-drag. The guard above also keeps
			// Add from throwing on a duplicate key.
			this._draggingStartLine.transform.SetParent(this._connectedLineParent, false);
			this._tvStartLines.Add(tempID, this._draggingStartLine);
			this._draggingStartLine = null;
		}

		public void StartDrag(TVStartLine tvStartLine)
		{
			if (tvStartLine == null)
			{
				return;
			}

			//선 끊기
			if (this.ConnectedIDs.ContainsKey(tvStartLine.ID))
			{
				// Grabbing a connected plug unplugs it: its socket is freed, the shared count
				// drops by one and the pair is removed. The indexer throws if the paired socket id
				// is missing.
				TVEndLine endLine = this._tvEndLines[this.ConnectedIDs[tvStartLine.ID]];
				endLine.SetConnect(false);
				//연결 갯수 감소
				--FirstScreenSpinEvent.Instance.ConnectedEndLineCount;
				this.ConnectedIDs.Remove(tvStartLine.ID);
			}

			//드래그중인 라인
			this._draggingStartLine = tvStartLine;
			// Removal from _tvStartLines marks the plug as being dragged, and CanConnect and
			// ResetDraggingStartLine rely on that.
			this._draggingStartLine.transform.SetParent(this._disconnectedLineParent, false);
			this._tvStartLines.Remove(tvStartLine.ID);
		}

		/// <summary>
		/// 엔드라인 설정
		/// </summary>
		/// <param name="tvEndLine"></param>
		public void SetEndLine(TVEndLine tvEndLine)
		{
			if (tvEndLine == null)
			{
				return;
			}

			//설정
			this._targetEndLine = tvEndLine;
			this._targetEndLine.SetActiveAttatchPoint(true);
		}


		public bool Refresh()
		{
			// When a drop could connect now, Ready starts again without being awaited and true is
			// returned.
			if (this.CanConnect())
			{
				this.Ready().Forget();

				return true;
			}

			return false;
		}

		// =========================================

		public void OnDragBegin()
		{

		}

		public void ResetEndLines()
		{
			foreach (var keyValuePair in this._tvEndLines)
			{
				keyValuePair.Value.SetConnect(false);
				// Restoring the base sprite frees the socket, since CanConnect treats a socket
				// that shows its stretch sprite as taken.
				keyValuePair.Value._image.sprite = this.GetBaseSprite(keyValuePair.Value.Color);
			}
		}

		public bool IsAllConnected()
		{
			//연결한 라인 갯수가 4개가 아닌경우
			if (this.ConnectedIDs.Count != 4)
			{
				return false;
			}

			//모두 올바르게 이어져 있는지 확인
			foreach (var keyValuePair in this.ConnectedIDs)
			{
				if (!this._tvEndLines.ContainsKey(keyValuePair.Value))
				{
					return false;
				}

				TVEndLine endLine = this._tvEndLines[keyValuePair.Value];

				if (endLine.Color != this._tvStartLines[keyValuePair.Key].Color)
				{
					return false;
				}
			}

			//설정
			FirstScreenSpinEvent.Instance.ConnectedEndLineCount = 4;

			return true;
		}

		public void OnDragEnd()
		{

		}

		public void ConnectToTargetEndLine()
		{
			//마지막으로 드래그한 엔드라인 연결
			//엔드 라인에 this._draggingStartline 붙이기
			this._draggingStartLine.transform.SetParent(this._targetEndLine.AttachPoint, false);
			this._draggingStartLine.transform.position = this._targetEndLine.AttachPoint.position;

			this._targetEndLine.SetConnect(true);
			// Keyed by plug id, with the socket id as the value.
			this.ConnectedIDs[this._draggingStartLine.ID] = this._targetEndLine.ID;
		}

		public bool CanConnect()
		{
			//현재 드래그중인 라인이 없는경우 return false
			if (this._draggingStartLine == null || this._tvStartLines.ContainsKey(this._draggingStartLine.ID))
			{
				return false;
			}


			//연결된 라인에 현재 ID가 이미 존재하면 return false
			if (this.ConnectedIDs.ContainsKey(this._draggingStartLine.ID))
			{
				return false;
			}

			//타겟 엔드라인이 없는 경우 return false
			if (this._targetEndLine == null)
			{
				return false;
			}

			//이미 색이 연결된 엔드라인
			if (this._targetEndLine._image.sprite == this._stretchSprites[this._targetEndLine.Color])
			{
				return false;
			}

			return true;
		}

		public void ClearTargetEndLine()
		{
			this._targetEndLine = null;
		}

		public void ContinueGame()
		{
			InGameManager.Instance.Set(InGameManager.GameContinueState.ConSistency);
		}
	}
}
