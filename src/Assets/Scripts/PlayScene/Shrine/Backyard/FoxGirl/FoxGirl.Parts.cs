using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shrine.Backyard.FoxGirl
{
    // Talk lines by the name the player goes by (Resources/Dialogue/FoxGirl: JSON name -> lines)
    [System.Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }

    public static class Addrs
    {
        public const string ShrineBackyardFoxgirlTalkDialogue = "Dialogue/FoxGirl";
    }

    // Her spine clips: A in her cat form, F in her fox form
    public static class ComAnim
    {
        public const string A = "A";
        public const string F = "F";
        public const string Idle = "Idle";
    }

    // The backyard shows her as a cat at night
    public static class SpotAnimation
    {
        public static bool IsCat => TimeManager.Instance != null && TimeManager.Instance.CurrentTime == TimeID.Night;
    }

    // Her skeleton with the preview image over it (the outline shown on hover)
    public class FoxGirlGraphic : SkeletonGraphic
    {
        [SerializeField] public Image preview;
    }

    // A restartable cool-down
    public class InteractionTimer
    {
        public float Seconds = 5f;
        public float StartedAt = -1f;
        public void Restart() => StartedAt = Time.time;
        public bool IsOver => StartedAt < 0f || Time.time - StartedAt >= Seconds;
    }

    public partial class FoxGirl
    {
        [SerializeField] public FoxGirlGraphic _skeltonGraphic;
        [SerializeField] public Shrine _shrine;
        public readonly InteractionTimer _interactionTimer = new();
        public bool _isInteractable = true;

        // she can be talked to again once the cool-down after a talk is over
        public bool IsInteractable
        {
            get => _isInteractable;
            set => _isInteractable = value;
        }

        public void Update()
        {
            if (!_isInteractable && _interactionTimer.IsOver) _isInteractable = true;
        }

        public string GetAnimation() => _skeltonGraphic.AnimationState.GetCurrent(0)?.Animation.Name ?? ComAnim.Idle;

        public void PlayAnimation(string animationName) => _skeltonGraphic.AnimationState.SetAnimation(0, animationName, true);
    }
}

namespace Obmelia.PlayScene.Shrine.Backyard.FoxGirl
{
    public static class ShrineLight
    {
        extension(Shrine shrine)
        {
            // the shrine's light at this time of day (the backyard figures take it)
            public Color BackgroundColor => Obmelia.UI.TimeUtil.CurrentTimeID switch
            {
                TimeID.Evening => new Color(1f, 0.8f, 0.7f),
                TimeID.Night => new Color(0.45f, 0.5f, 0.75f),
                _ => Color.white,
            };
        }
    }
}
