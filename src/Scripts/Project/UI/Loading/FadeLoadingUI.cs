/*
 * Shows a looping fade of a single image on a panel and hides it with a one-off fade-out,
 * deactivating the panel only after that fade finishes.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeLoadingUI : LoadingUIBase
{
    [SerializeField] public GameObject _mainPanel;
    [SerializeField] public Image _fadeImage;

    public Sequence _fadeSequence;

    public override void Init()
    {
        _mainPanel.SetActive(false);
    }

    public override async UniTask Show(float duration)
    {
        _mainPanel.SetActive(true);

        _fadeSequence?.Kill();

        _fadeSequence = DOTween.Sequence();

        _fadeSequence.Join(_fadeImage.FadeIn(duration))
            .AppendInterval(0.5f)
            .SetLoops(-1);

        await _fadeSequence.AsyncWaitForCompletion();
    }

    public override async UniTask Hide(float duration)
    {
        // Stopping the endless show loop before building the fade-out keeps the two from driving
        // the image alpha at once.
        if(_fadeSequence != null && _fadeSequence.IsPlaying()) _fadeSequence.Complete();
        _fadeSequence?.Kill();

        _fadeSequence = DOTween.Sequence();

        _fadeSequence.Join(_fadeImage.FadeOut(duration));

        await _fadeSequence.AsyncWaitForCompletion();

        _mainPanel.SetActive(false);
    }
}
