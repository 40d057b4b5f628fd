using DG.Tweening;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Sinari.UI
{
    // The fade of a transition scene: Output sets how much the scene shows (at once or faded); FlagReturner waits for the fade
    public class FadeCanvas : MonoBehaviour
    {
        public const float FadeSeconds = 0.3f;

        [SerializeField] public CanvasGroup _group;
        public Tween _fade;

        public void Output(float alpha, bool immediately)
        {
            _fade?.Kill();
            if (immediately) _group.alpha = alpha;
            else _fade = _group.DOFade(alpha, FadeSeconds);
        }

        public UniTask FlagReturner() => UniTask.WaitWhile(() => _fade != null && _fade.IsActive() && _fade.IsPlaying());
    }
}
