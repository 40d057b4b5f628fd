/*
 * Holds the small helpers of the mini-game and house work screens: one MiniGameAudio that hands
 * player sound effects to AudioManager, setters for colour, image, slider and text, and DOTween
 * sequence builders that the screens append, join and kill.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // Plays the player's sound effects of the mini-game and house work screens
    public class MiniGameAudio
    {
        public static MiniGameAudio Instance { get; } = new();

        public void PlayPlayerSFX(AudioClip clip) => AudioManager.Instance.PlaySE(clip);
    }

    public partial class MiniGameResultUI
    {
        public MiniGameAudio _AudioManager => MiniGameAudio.Instance;
    }

    public static class MiniGameUIExtensions
    {
        public static Color WithAlpha(this Color color, float alpha) => new(color.r, color.g, color.b, alpha);
        /// <summary>
        /// Transparent, ConvertSpecificAlpha and SetAlpha all go through WithAlpha and return a new
        /// colour, so the original stays unchanged.
        /// </summary>
        public static Color Transparent(this Color color) => color.WithAlpha(0f);
        public static Color ConvertSpecificAlpha(this Color color, float alpha) => color.WithAlpha(alpha);
        public static Color SetAlpha(this Color color, float alpha) => color.WithAlpha(alpha);

        public static void SetSprite(this Image image, Sprite sprite) => image.sprite = sprite;
        public static void SetColor(this Image image, Color color) => image.color = color;

        /// <summary>
        /// The range is set before the value so the value is clamped into the new range: 5 with an
        /// old max of 1 and a new range of 0..10 stays 5, where setting the value first would leave
        /// 1.
        /// </summary>
        public static void SetSliderValue(this Slider slider, float value, float min, float max)
        {
            slider.minValue = min;
            slider.maxValue = max;
            slider.value = value;
        }

        // Makes the image blink between its colour and a fainter one until killed
        public static Sequence ImageFadeFlicker(this Component owner, Image image, float minAlpha, float duration) =>
            DOTween.Sequence().Append(image.DOFade(minAlpha, duration)).Append(image.DOFade(1f, duration)).SetLoops(-1).SetLink(owner.gameObject);

        public static Sequence JoinImageColor(this Sequence sequence, Image image, Color color, float duration) =>
            sequence.Join(image.DOColor(color, duration));

        public static void SetText(this Text text, string value) => text.text = value;

        // Waits the given time alongside the tweens joined with it
        public static Sequence JoinWait(this Sequence sequence, float duration)
        {
            // The tween drives a throwaway local from 0 to 1, so the joined step lasts the
            // duration without changing anything on screen.
            float value = 0f;
            return sequence.Join(DOTween.To(() => value, x => value = x, 1f, duration));
        }

        /// <summary>
        /// Callers may pass a sequence that was never created.
        /// </summary>
        public static void KillSequence(this Sequence sequence) => sequence?.Kill();

        // Shows (fades in and scales up) or hides an object with a short tween
        public static Sequence CreateShowSequence(this GameObject go, float duration)
        {
            // The object turns on at the start, before its fade and scale run.
            var sequence = DOTween.Sequence().AppendCallback(() => go.SetActive(true));
            var graphic = go.GetComponent<Graphic>();
            if (graphic != null) sequence.Append(graphic.DOFade(1f, duration).From(0f));
            // The scale grows from 0.8 to full size at the same time as the fade; without a
            // Graphic only the scale plays.
            sequence.Join(go.transform.DOScale(Vector3.one, duration).From(Vector3.one * 0.8f));
            return sequence;
        }

        public static Sequence CreateHideSequence(this GameObject go, float duration)
        {
            var sequence = DOTween.Sequence();
            var graphic = go.GetComponent<Graphic>();
            if (graphic != null) sequence.Append(graphic.DOFade(0f, duration));
            // The object turns off only after the fade ends; without a Graphic it turns off at
            // once.
            return sequence.AppendCallback(() => go.SetActive(false));
        }
    }
}
