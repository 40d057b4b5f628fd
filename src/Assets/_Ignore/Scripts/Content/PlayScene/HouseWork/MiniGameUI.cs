/*
 * Dims the screen behind a mini-game window by fading _dimImage with DOTween. OpenUI and CloseUI
 * go through MiniGameUIManager, which builds a sequence from this class's fade methods and plays
 * it without awaiting it, so the fade runs alongside the base open or close. The dim image's alpha
 * as set in the scene is the fade-in target. The fade-out restores that alpha after hiding the
 * image so the next fade-in reads it again.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Obmelia.PlayScene.Content.Fishing;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene
{
    public class MiniGameUI : ClosableUI, IInitializable
    {
        [SerializeField] public Image _dimImage;

        public Sequence _sequence;

        public void Init()
        {
        }

        public override async UniTask OpenUI()
        {
            MiniGameUIManager.Instance.ShowMiniGameUI();

            await base.OpenUI();
        }

        public override async UniTask CloseUI()
        {
            MiniGameUIManager.Instance.HideMiniGameUI();

            // This runs right after the fade-out starts and before base.CloseUI, not after the
            // fade finishes.
            AnimationManager.Instance.GrandpaAnimationPlayerFSM.ChangeAnimation(new GrandpaIdleAnimation());

            await base.CloseUI();
        }

        public override void OnCloseRequest()
        {
        }

        public Sequence SetFadeInAnimation()
        {
            _dimImage.gameObject.SetActive(true);
            float originalDimImageAlpha = _dimImage.color.a;
            // Alpha drops to 0 first so the tween runs from transparent up to the alpha read
            // above, and the OnComplete assignment then pins that exact value.
            _dimImage.color = _dimImage.color.WithA(0f);

            Sequence seq = DOTween.Sequence()
                .Append(_dimImage.DOFade(originalDimImageAlpha, UiManager.Instance.DefaultTransitionDuration * 0.5f))
                .OnComplete(() =>
                {
                    _dimImage.color = _dimImage.color.WithA(originalDimImageAlpha);
                });

            return seq;
        }

        public void SetFadeInAnimationValue()
        {
            _dimImage.gameObject.SetActive(true);
            float originalDimImageAlpha = _dimImage.color.a;
            _dimImage.color = _dimImage.color.WithA(originalDimImageAlpha);
        }

        public Sequence SetFadeOutAnimation()
        {
            float originalDimImageAlpha = _dimImage.color.a;

            Sequence seq = DOTween.Sequence()
                .Append(_dimImage.DOFade(0, UiManager.Instance.DefaultTransitionDuration * 0.5f))
                .OnComplete(() =>
                {
                    _dimImage.gameObject.SetActive(false);

                    _dimImage.color = _dimImage.color.WithA(originalDimImageAlpha);
                });

            return seq;
        }
    }
}
