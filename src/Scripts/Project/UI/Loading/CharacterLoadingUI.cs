/*
 * Shows a full-screen loading overlay: Show activates the panel, fades the outer and center canvas
 * groups in and starts two endless loops, one cycling the character image and one bouncing the
 * loading dots. Hide fades out while sliding the background up, and only on completion deactivates
 * the panel, restores the background and kills both loops.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CharacterLoadingUI : LoadingUIBase
{

    [SerializeField] public GameObject _mainPanel;
    [SerializeField] public CanvasGroup _canvasGroup;
    [SerializeField] public RectTransform _bgRectTransform;

    [Space]
    [SerializeField] public CanvasGroup _centerCanvasGroup;
    [SerializeField] public Image _characterImage;
    [SerializeField] public List<Sprite> _takaneSprites;
    [SerializeField] public List<Sprite> _asamiSprites;
    [SerializeField] public List<Sprite> _mioSprites;

    [Space]
    [SerializeField] public GameObject _loadingTextPanel;
    [SerializeField] public Text[] _dots;

    public Sequence _characterSequence;
    public Sequence _textSequence;
    public Sequence _mainSequence;

    public override void Init()
    {
        _mainPanel.SetActive(false);
    }

    public override async UniTask Show(float duration)
    {
        _mainPanel.SetActive(true);

        _mainSequence = DOTween.Sequence();

        _mainSequence.Join(_canvasGroup.FadeIn(duration))
            .Join(_centerCanvasGroup.FadeIn(_centerCanvasGroup.alpha, 1f, duration));

        CharacterChangeSequence();
        TextSequence();

        await _mainSequence.AsyncWaitForCompletion();
    }

    public override async UniTask Hide(float duration)
    {
        // Completing an unfinished fade-in jumps it to its end values, so the fade-out starts from
        // the fully shown state rather than a mid-fade alpha.
        if(_mainSequence != null && _mainSequence.IsPlaying()) _mainSequence.Complete();
        _mainSequence?.Kill();

        // Captured for OnComplete; without the restore, the next Show would open with the
        // background still at y 1080.
        var originalBGPosition = _bgRectTransform.position;
        var y = 1080f;

        _mainSequence = DOTween.Sequence();

        _mainSequence.Join(_centerCanvasGroup.FadeOut(_centerCanvasGroup.alpha, 0f, duration))
            .Join(_bgRectTransform.DOMoveY(y, duration).SetEase(Ease.Linear))
            .Join(_canvasGroup.FadeOut(duration))
            .OnComplete(() =>
            {
                _mainPanel.SetActive(false);
                _bgRectTransform.position = originalBGPosition;
                _characterSequence?.Kill();
                _textSequence?.Kill();
            });

        await _mainSequence.AsyncWaitForCompletion();
    }

    public Sequence CharacterChangeSequence()
    {
        _characterSequence?.Kill();

        _characterSequence = DOTween.Sequence();

        // Each sprite adds a swap callback and a one-second hold, so three sprites make a
        // three-second cycle that repeats until killed.
        foreach(var sprite in _takaneSprites)
        {
            _characterSequence.AppendCallback(() =>
            {
                _characterImage.sprite = sprite;
            })
            .AppendInterval(1f);
        }

        _characterSequence.SetLoops(-1);
        return _characterSequence;
    }

    public Sequence TextSequence()
    {
        _textSequence?.Kill();

        _textSequence = DOTween.Sequence();
        var moveValue = 50f;
        var duration = 2f;
        // Rest positions are read when the loop is built, so the dots must be at rest at that
        // moment.
        var originalDotPositions = _dots.Select(dot => dot.rectTransform.anchoredPosition).ToList();

        for(var i=0; i < _dots.Length; i++)
        {
            var index = i;

            var text = _dots[index];

            // For each dot, the callback lifts every dot 50 units and the joined tween starts with
            // it, sliding only this dot back over 2 s; 0.5 s then passes. A dot resting at y 0
            // goes from 50 to 0, and three dots make a 7.5 s cycle.
            _textSequence.AppendCallback(() =>
                {
                    for(var j = 0; j < _dots.Length; j++)
                    {
                        _dots[j].rectTransform.anchoredPosition = new Vector2(originalDotPositions[j].x, originalDotPositions[j].y + moveValue);
                    }
                })
                .Join(text.rectTransform.DOAnchorPosY(originalDotPositions[index].y, duration).SetEase(Ease.Linear))
                .SetLoops(-1)
                .AppendInterval(0.5f);
        }

        _textSequence.SetLoops(-1);
        return _textSequence;
    }
}
