/*
 * Same crossfade as the single-sprite version, but each time of day holds a map of sprites keyed
 * by FadeSwitchID, and _switchID picks one. RefreshTimely looks up the sprite for the current time
 * and switch and starts a fade only when it differs from the one shown. Changing SwitchID and then
 * refreshing therefore crossfades to the new variant. RevertFade here resets both renderers to
 * full alpha.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 스위칭 겸용 페이드 ITimelyRefresh 입니다.
    /// </summary>
    public class SwitchingFadeTimelyRefresh : MonoBehaviour, ITimelyRefresh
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
        public SerializedDictionary<TimeID, SerializedDictionary<FadeSwitchID, Sprite>> _timelySwitchingSprites;

        /// <summary>
        /// 스왑 스위치 ID입니다.
        /// </summary>
        public int Value => (int)_switchID;
        public void Show() => gameObject.SetActive(true);
        /// <summary>
        /// Selects the sprite inside the current time's map; setting it alone changes nothing on
        /// screen until RefreshTimely or Awake runs.
        /// </summary>
        public FadeSwitchID _switchID;

        /// <summary>
        /// 스왑 스위치 ID 프로퍼티입니다.
        /// </summary>
        public FadeSwitchID SwitchID
        {
            get => _switchID;
            set => _switchID = value;
        }

        /// <summary>
        /// 스프라이트입니다.
        /// </summary>
        public Sprite Sprite => _timelySwitchingSprites.GetValueOrDefault(TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time).GetValueOrDefault(SwitchID);

        /// <summary>
        /// 스왑 시퀀스입니다.
        /// </summary>
        public Sequence _swapSequence;
        
        #endregion // Properties

        #region Methods

        #region MonoBehaviour

        /// <summary>
        /// 시작할 때 호출됩니다.
        /// </summary>
        public void Awake()
        {
            // Requires an entry for the current time in _timelySwitchingSprites, since the switch
            // lookup runs on whatever map that returns.
            _spriteRenderer.sprite = Sprite;
        }
        
        #endregion // MonoBehaviour

        #region ITimelyRefresh

        /// <inheritdoc cref="ITimelyRefresh.RefreshTimely"/>
        public void RefreshTimely()
        {
            // For example, if SwitchID changes while the time stays at Night, the night map gives
            // a different sprite and a 1-second crossfade starts.
            var targetSprite = GetSwitchingSpriteMap().GetValueOrDefault(SwitchID);

            if (targetSprite != _spriteRenderer.sprite)
            {
                // An unfinished crossfade is cut short: the main renderer jumps to the incoming
                // sprite at full alpha, and the new fade starts from there.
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
                // This OnComplete replaces the pause-and-revert callback from MakeFadeInActiveOut,
                // since DOTween holds one per tween; it hands the new sprite to the main renderer
                // at alpha 1.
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
        /// 현재 시간대의 스위칭 스프라이트 맵을 가져옵니다.
        /// </summary>
        /// <returns>스위칭된 스프라이트 맵입니다.</returns>
        public Dictionary<FadeSwitchID, Sprite> GetSwitchingSpriteMap()
        {
            return _timelySwitchingSprites.GetValueOrDefault(TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time);
        }

        /// <summary>
        /// 페이드 시퀀스를 생성합니다.
        /// </summary>
        /// <param name="duration">페이드 시간입니다.</param>
        /// <returns>생성된 페이드 시퀀스입니다.</returns>
        public Sequence MakeFadeInActiveOut(float duration)
        {
            _swapSequence = DOTween.Sequence();
            var originalAlpha = _spriteRenderer.color.a;

            // Auto-kill is off, so a finished sequence stays alive until Kill is called.
            _swapSequence.SetAutoKill(false);

            // The two alpha tweens run in parallel over duration, main toward 0 and swap toward 1,
            // which forms the crossfade.
            _swapSequence.Append(DOTween.ToAlpha(() => _spriteRenderer.color, x => _spriteRenderer.color = x, 0.0f, duration));
            _swapSequence.Join(DOTween.ToAlpha(() => _swapSpriteRenderer.color, x => _swapSpriteRenderer.color = x, 1.0f, duration));

            _swapSequence.OnComplete(() =>
            {
                _swapSequence.Pause();
                XDebug.Log("OnComplete  " + name, "developer");
                RevertFade();
            });

            // Runs when a loop ends, here at the end of the fade; it pauses the sequence and puts
            // both renderers at alpha 1.
            _swapSequence.OnStepComplete(() =>
            {
                _swapSequence.Pause();
                XDebug.Log("OnStepComplete  " + name, "developer");
                RevertFade();
            });

            // A killed fade, as in RefreshTimely's interrupt branch, still ends with both
            // renderers opaque.
            _swapSequence.OnKill(() =>
            {
                XDebug.Log("OnKill  " + name, "developer");
                RevertFade();
            });

            // 최초 alpha 상태 저장 용도
            _swapSequence.OnPlay(() =>
            {
                _swapSpriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 0.0f);
            });

            return _swapSequence;
        }

        /// <summary>
        /// 페이드 변환 된 것들을 원상복귀합니다.
        /// </summary>
        public void RevertFade()
        {
            _spriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 1.0f);
            // This runs after the line above, so the swap renderer gets the main renderer's RGB
            // with alpha 1, not its own tint.
            _swapSpriteRenderer.color = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 1.0f);
        }
        #endregion // Running Methods

        #endregion // Methods
    }
}
