/*
 * Runs the bean refill mini-game. Refill is guarded by _isRefilling: it fills the bubble through
 * the refill button, plays a sound, and starts both a looping bounce of the bean image and a short
 * sequence that ends the refill. OnRefillComplete and StopRefill both clear the flag, kill both
 * sequences and restore the bean position through ResetBeanSequence, then set the game back to the
 * ConSistency continue state; StopRefill also hides the bean select panel. Refresh re-runs Ready
 * only when the model lists MiniGameID.Bean.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RefillBean
{
	public partial class RefillBean : MiniGameBase, IRefreshable
	{
		/// <summary>
		/// 비누리필버튼
		/// </summary>
		[Space]
		[SerializeField]
		public BeanRefillButton _beanRefillButton;
		/// <summary>
		/// 비누일러서트
		/// </summary>
		[SerializeField]
		public Image _beanImage;

		/// <summary>
		/// 효과음
		/// </summary>
		[Space]
		[SerializeField]
		public AudioClip _refillBeanAudioClip;

		/// <summary>
		/// 리필중인지 확인
		/// </summary>
		public bool _isRefilling;

		/// <summary>
		/// 원본 비누위치
		/// </summary>
		public Vector3 _originalBeanPosition;

		/// <summary>
		/// 비누 시퀀스
		/// </summary>
		public Sequence _beanSequence;

		/// <summary>
		/// 비누 바운스 시퀀스
		/// </summary>
		private Sequence _beanBounceSequence;

		public override string Name
		{
			get { return string.Empty; }
		}

		public override MiniGameType Type
		{
			get { return MiniGameType.RefillBean; }
		}

		public override string GuideText
		{
			get { return string.Empty; }
		}

		// =========================================

		/// <summary>
		/// 초기화
		/// </summary>
		/// <param name="miniGameID"></param>
		public override void Init(MiniGameID miniGameID)
		{
			base.Init(miniGameID);

			//초기화
			_beanRefillButton.Init(this);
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
		{

		}

		/// <summary>
		/// 리필 멈추기
		/// </summary>
		public void StopRefill()
		{
			BeanRefillManager.Instance.SetActiveBeanSelectPanel(false);
			this._isRefilling = false;
			this.ResetBeanSequence();
			InGameManager.Instance.Set(InGameManager.GameContinueState.ConSistency);
		}

		/// <summary>
		/// 리필하기
		/// </summary>
		public void Refill()
		{
			if (this._isRefilling)
			{
				// A second call while a refill is running does nothing until OnRefillComplete or
				// StopRefill clears the flag.
				return;
			}

			//리필중으로 변경
			this._isRefilling = true;

			//비누안에 거품 채우기
			this._beanRefillButton.RefillBeanBubble();
			
			//오디오 재생
			AudioManager.Instance.PlayAudioClip(_refillBeanAudioClip, AudioManager.AudioType.SFX);

			//비누가 움직이는 시퀀스 만들기
			BuildBeanBounceSequence();
			this._beanSequence = CreateBeanSequence();
			// The sequence is created paused, so this Play is what starts it.
			this._beanSequence.Play();
		}

		/// <summary>
		/// 새로고침
		/// </summary>
		/// <returns></returns>
		public bool Refresh()
		{
			if (CanRefresh())
			{
				this.Ready().Forget();

				return true;
			}

			return false;
		}

		// =========================================

		public void BuildBeanBounceSequence()
		{
			// Saved before any tween moves the image, so ResetBeanSequence can put it back even in
			// the middle of a bounce.
			this._originalBeanPosition = this._beanImage.rectTransform.anchoredPosition;

			Vector2 beforePosition = this._beanImage.rectTransform.anchoredPosition;
			Vector2 afterPosition = this._beanImage.rectTransform.anchoredPosition;
			// For a resting y of 120, the bean dips to 70 over 0.23 seconds and returns to 120
			// over 0.12 seconds.
			afterPosition.y -= 50;

			Sequence frameSequence = DOTween.Sequence();
			frameSequence.Append(DOTween.To(() => beforePosition, x => beforePosition = x, afterPosition, 0.23f)
				.SetEase(Ease.OutSine)
				.OnUpdate(() => this._beanImage.rectTransform.anchoredPosition = beforePosition))
				.Append(DOTween.To(() => afterPosition, x => afterPosition = x, (Vector2)this._originalBeanPosition, 0.12f)
				.SetEase(Ease.InSine)
				.OnUpdate(() =>
				{
					this._beanImage.rectTransform.anchoredPosition = afterPosition;
				}))
				.SetLoops(-1);

			this._beanBounceSequence = frameSequence;
		}

		public Sequence CreateBeanSequence()
		{
			Sequence beanSequence = DOTween.Sequence();
			// After 0.05 seconds the callback runs OnRefillComplete, which kills this sequence
			// through ResetBeanSequence.
			beanSequence.Pause()
				.AppendInterval(0.05f)
				.AppendCallback(() => this.OnRefillComplete())
				.OnComplete(() =>
				{
					this.OnRefillComplete();
				});

			return beanSequence;
		}

		public void OnRefillComplete()
		{
			this._isRefilling = false;
			this.ResetBeanSequence();
			InGameManager.Instance.Set(InGameManager.GameContinueState.ConSistency);
		}

		public bool CanRefresh()
		{
			if (InGameManager.Instance.InGameModel.OnceInGameMiniGameIDsByGameProbability.Contains(MiniGameID.Bean))
			{
				return true;
			}

			return false;
		}

		public void ResetBeanSequence()
		{
			//코루틴 중지
			BeanRefillManager.Instance.StopRefillBeanSelectCoroutine();

			//비누 시퀀스 죽이기
			if (this._beanSequence != null)
			{
				// The null checks make a second reset harmless, because each killed sequence is
				// also set to null.
				this._beanSequence.Kill();
				this._beanSequence = null;
			}

			if (this._beanBounceSequence != null)
			{
				this._beanBounceSequence.Kill();
				this._beanBounceSequence = null;
			}

			//원래 위치로 복구
			this._beanImage.rectTransform.anchoredPosition = this._originalBeanPosition;
		}
	}
}
