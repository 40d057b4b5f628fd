/*
 * Shows a text message that fades in and then out on its own, and lets callers cut it short either
 * at once or with a timed fade-out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessagePopup : MonoBehaviour, IInitializable
{
    [SerializeField] public CanvasGroup _canvasGroup;
    [SerializeField] public Text _text;

    public Sequence _sequence;

    public void Init()
    {
        gameObject.SetActive(false);
        _text.text = "";
    }

    public void Show(string message, float duration)
    {
        _sequence?.Kill();
        // Deactivating before setting the new text and reactivating after restarts the popup even
        // when a previous message is still on screen.
        gameObject.SetActive(false);

        _text.text = message;
        gameObject.SetActive(true);

        // The fade-out takes twice as long as the fade-in, so duration 0.5 gives 0.5 s in and 1 s
        // out. SetUpdate(true) keeps it running when Time.timeScale is 0.
        _sequence = DOTween.Sequence()
                            .Join(_canvasGroup.FadeIn(duration)
                                            .SetEase(Ease.InQuad))
                            .Append(_canvasGroup.FadeOut(duration * 2f)
                                                .SetEase(Ease.OutQuad))
                            .OnComplete(() => {
                                gameObject.SetActive(false);
                            })
                            .SetUpdate(true);
    }

    public void Hide(float duration = -1)
    {
        _sequence?.Kill();

        // The default of -1 hides at once; any duration of zero or more fades out first and
        // deactivates on completion.
        if (duration < 0)
        {
            gameObject.SetActive(false);

            return;
        }

        _sequence = DOTween.Sequence()
                            .Append(_canvasGroup.FadeOut(duration)
                                                .SetEase(Ease.OutQuad))
                            .OnComplete(() => {
                                gameObject.SetActive(false);
                            })
                            .SetUpdate(true);
    }
}
