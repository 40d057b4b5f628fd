using UnityEngine;

namespace Obmelia
{
    // The play clock as the shrine sees it: the time of day, seconds played, and whether the player is outside the play scene.
    public class Timer : Singleton<Timer>
    {
        public bool OutsidePlayer { get; set; }
        public float TimePlayer => Time.time;
        public TimeID CurrentTime => PlayScene.TimeManager.Instance != null ? PlayScene.TimeManager.Instance.CurrentTime : default;
    }
}
