using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Beach
{
    // The beach's cover: hides the scene while it is rebuilt (Cover) and reveals it again (Setup).
    public class VisualManager : MonoBehaviourSingleton<VisualManager>
    {
        [SerializeField] public CanvasGroup _cover;
        [SerializeField] public float _fadeDuration = 0.5f;

        public static VisualManager I => Instance;

        public void Setup(bool withEffect = true) => SetCover(0f, withEffect);

        public void Cover(bool withEffect = true) => SetCover(1f, withEffect);

        public void SetCover(float alpha, bool withEffect)
        {
            // With no cover assigned, nothing happens.
            if (_cover == null) return;
            // Stops a running fade so that it cannot overwrite this one.
            _cover.DOKill();
            // Raycasts are blocked as soon as the target alpha is above 0, even while the cover is
            // still fading in.
            _cover.blocksRaycasts = alpha > 0f;
            if (withEffect) _cover.DOFade(alpha, _fadeDuration);
            else _cover.alpha = alpha;
        }
    }
}
