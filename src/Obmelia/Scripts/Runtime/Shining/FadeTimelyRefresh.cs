/*
 * Crossfades a sprite to the one assigned to the current time of day, using two renderers.
 * RefreshTimely puts the new sprite on the swap renderer and plays the sequence from
 * MakeFadeInActiveOut, which fades the main renderer out while the swap renderer fades in. On
 * completion the main renderer takes the new sprite at full alpha. _swapSequence keeps the
 * sequence so a later refresh can cut short one still playing.
 */
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 페이드 겸용 ITimelyRefresh 입니다.
    /// </summary>
    public class FadeTimelyRefresh : MonoBehaviour, ITimelyRefresh
    {
        #region Properties

        /// <summary>
        /// 스프라이트 랜더러입니다.
        /// </summary>
        [SerializeField]
        public SpriteRenderer _spriteRenderer;

        /// <summary>
        /// 스왑할 스프라이트 랜더러입니다.
        /// </summary>
        [SerializeField]
        public SpriteRenderer _swapSpriteRenderer;

        /// <summary>
        /// 유지되는 동안의 시간대별 오브젝트 스프라이트들입니다.
        /// </summary>
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _timeSprites;

        /// <summary>
        /// 스왑 시퀀스입니다.
        /// </summary>
        public Sequence _swapSequence;
        
        /// <summary>
        /// 스프라이트입니다.
        /// </summary>
        public Sprite Sprite => _timeSprites.GetValueOrDefault(TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time);
       
        #endregion // Properties

        #region Methods

        #region MonoBehaviour
        public void Awake()
        {
            // Sets the first sprite with no fade; a time without an entry gives null.
            _spriteRenderer.sprite = Sprite;
        }

        #endregion // MonoBehaviour

        #region ITimelyRefresh

        /// <inheritdoc cref="ITimelyRefresh.RefreshTimely"/>
        public void RefreshTimely()
        {
            var targetSprite = _timeSprites.GetValueOrDefault(TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time);

            // If the main renderer already shows the target, nothing restarts.
            if (targetSprite != _spriteRenderer.sprite)
            {
                // A crossfade that is still playing is killed and finished at once, and the main
                // renderer jumps to the incoming sprite at full alpha.
                if (_swapSequence != null && _swapSequence.IsActive() && _swapSequence.IsPlaying())
                {
                    _swapSequence.Kill();
                    _swapSequence = null;

                    _spriteRenderer.sprite = _swapSpriteRenderer.sprite;
                    var c = _spriteRenderer.color;
                    c.a = 1f;
                    _spriteRenderer.color = c;
                }

                _swapSequence = MakeFadeInActiveOut(1f);
                _swapSpriteRenderer.sprite = targetSprite;
                // DOTween keeps one OnComplete callback per tween, so this one replaces the
                // callback set in MakeFadeInActiveOut; the OnStepComplete and OnKill handlers
                // stay.
                _swapSequence.Play().OnComplete(() =>
                {
                    _spriteRenderer.sprite = _swapSpriteRenderer.sprite;
                    var c = _spriteRenderer.color;
                    c.a = 1f;
                    _spriteRenderer.color = c;
                });
            }
        }
        #endregion // ITimelyRefresh

        #region Running Methods

        /// <summary>
        /// 페이드 시퀀스를 생성합니다.
        /// </summary>
        /// <param name="duration">지속 시간입니다.</param>
        /// <returns>Sequence</returns>
        public Sequence MakeFadeInActiveOut(float duration)
        {
            _swapSequence = DOTween.Sequence();
            var originalAlpha = _spriteRenderer.color.a;

            _swapSequence.SetAutoKill(false);

            // Append and Join make both alpha tweens run together over duration, so for 1 second
            // the main renderer goes toward alpha 0 and the swap renderer toward alpha 1.
            _swapSequence.Append(DOTween.ToAlpha(() => _spriteRenderer.color, x => _spriteRenderer.color = x, 0.0f, duration));
            _swapSequence.Join(DOTween.ToAlpha(() => _swapSpriteRenderer.color, x => _swapSpriteRenderer.color = x, 1.0f, duration));

            _swapSequence.OnComplete(() =>
            {
                _swapSequence.Pause();
                XDebug.Log("OnComplete  " + name, "developer");
                RevertFade();
            });

            _swapSequence.OnStepComplete(() =>
            {
                _swapSequence.Pause();
                XDebug.Log("OnStepComplete  " + name, "developer");
                RevertFade();
            });

            _swapSequence.OnKill(() =>
            {
                XDebug.Log("OnKill  " + name, "developer");
                RevertFade();
            });

            // 최초 alpha 상태 저장 용도
            _swapSequence.OnPlay(() =>
            {
                // When play starts, the swap renderer takes the main renderer's RGB with alpha 0,
                // so the new sprite begins invisible.
                _swapSpriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 0.0f);
            });

            return _swapSequence;
        }

        /// <summary>
        /// 원상복귀 시킵니다.
        /// </summary>
        public void RevertFade()
        {
            // Only alpha changes and RGB is kept; the OnKill and OnStepComplete handlers call this
            // so the main renderer ends opaque.
            _spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 1.0f);
        }
        #endregion // Running Methods

        #endregion // Methods
    }
}
