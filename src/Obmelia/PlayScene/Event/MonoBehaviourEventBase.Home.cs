using System;
using System.Threading;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Command;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The fog and light a home story changes (the scene's render settings)
    public class EventRenderSettings
    {
        public float ambientIntensity = 1f;
        public float fogDensity;
        public bool fog = true;
    }

    // What Asami's home stories keep on their base: their figures, cameras, render settings, and the short steps they
    // are written with (T starts a change, W waits for a step, F does one later, C now, H is a change's span)
    public abstract partial class MonoBehaviourEventBase
    {
        [SerializeField] public GameObject Heroine1, Heroine2;
        [SerializeField] public Camera _camera2;
        [SerializeField] public FadeImage _fadeImage;
        public ProCamera2D _camera1;
        public readonly EventRenderSettings renderSettings = new();
        // the ambience the story sets (rain, calm, wind ... as drawn for the scene)
        public float Ambience;

        // The last forced command of a replay: the first character window closes, the rest of the UI stays
        public CompulsionCmd _defaultCloseCharacterUI1WithoutCloseUI => new()
        {
            EventAction = () => { if (HomeController.Instance != null) HomeController.Instance.CharacterCanvas1.gameObject.SetActive(false); }
        };

        public readonly record struct Span(float From, float To, float Seconds);

        /// <summary>
        /// Builds a change's span: H(0, 1, 2) runs from 0 to 1 over two seconds.
        /// </summary>
        public static Span H(float from, float to, float seconds) => new(from, to, seconds);

        public void T(float ambience) => Ambience = ambience;

        public void T(Action start) => start();

        public Tween T(Tween tween) => tween;

        /// <summary>
        /// Feeds set every value from From to To over Seconds. With H(0, 1, 2), set receives values
        /// rising from 0 to 1 over two seconds.
        /// </summary>
        public Tween T(Action<float> set, Span span) => DOVirtual.Float(span.From, span.To, span.Seconds, value => set(value));

        // the story's full-screen image
        public void T(Action<Component> onImage, float alpha) => onImage(_fadeImage);

        public UniTask W(UniTask step) => step;

        /// <summary>
        /// The wait does not stop when the component is destroyed. Unity's overloaded null check
        /// then skips the action.
        /// </summary>
        public void F(Action action, float delay = 0f) =>
            UniTask.Delay(TimeSpan.FromSeconds(delay)).ContinueWith(() => { if (this != null) action(); }).Forget();

        public void C(Action action) => action();

        // The commands a replay leads the player through, one after the other
        public async UniTask PlayCompulsionCmdList(CompulsionCmd[] commands, CancellationToken ct)
        {
            // Cancellation is checked before each command, and the yield also throws on it. A
            // cancelled replay therefore stops between commands, never inside one. An empty array
            // returns at once.
            foreach (var command in commands)
            {
                ct.ThrowIfCancellationRequested();
                // A command without an action is skipped, but the frame still passes.
                command.EventAction?.Invoke();
                // Waits one frame after each command, so each command's changes show for at least
                // a frame before the next one runs.
                await UniTask.Yield(ct);
            }
        }
    }
}
