/*
 * Loading waits one frame and then takes every sprite under the Resources path at once. Update
 * advances a clock by frame time and stops or wraps it at Duration. Callers await
 * AwaitingChangeSource for the load and AwaitingPlayComplete for the end.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Sinari.UI
{
    // A frame animation of an event picture: its frames come from a resource path, it plays once or loops
    public class SpriteAnimation : MonoBehaviour, ISpriteAnimationLoader
    {
        [SerializeField] public float _frameRate = 12f;
        public string Source;
        public Sprite[] Frames = new Sprite[0];
        public bool IsLoading;
        public bool IsPlaying;
        public bool Loop;
        public float Time;

        /// <summary>
        /// Duration is the frame count over the rate, counting at least one frame: 24 frames at 12
        /// per second last 2 seconds, and an empty set still lasts 1/12 second.
        /// </summary>
        public float Duration => Mathf.Max(Frames.Length, 1) / _frameRate;

        void ISpriteAnimationLoader.LoadSprites(string path, bool playAtOnce)
        {
            Source = path;
            IsLoading = true;
            IsPlaying = false;
            LoadAsync(playAtOnce).Forget();
        }

        async UniTaskVoid LoadAsync(bool playAtOnce)
        {
            await UniTask.NextFrame();
            Frames = Resources.LoadAll<Sprite>(Source);
            IsLoading = false;
            if (playAtOnce) StartAnimation(false);
        }

        public UniTask AwaitingChangeSource() => UniTask.WaitWhile(() => IsLoading);

        public void StartAnimation(bool loop)
        {
            Loop = loop;
            Time = 0f;
            IsPlaying = true;
        }

        // Plays the animation once through (unless it already plays) and waits for its end
        public async UniTask AwaitingPlayComplete()
        {
            if (!IsPlaying) StartAnimation(false);
            // The this != null check ends the wait once the component is destroyed, because
            // Unity's equality reports destroyed objects as null.
            await UniTask.WaitWhile(() => IsPlaying && this != null);
        }

        void Update()
        {
            if (!IsPlaying) return;
            Time += UnityEngine.Time.deltaTime;
            if (Time < Duration) return;
            // Subtracting instead of zeroing keeps the overshoot: at 2.05 with a Duration of 2,
            // the loop resumes at 0.05.
            if (Loop) Time -= Duration;
            else IsPlaying = false;
        }
    }
}
