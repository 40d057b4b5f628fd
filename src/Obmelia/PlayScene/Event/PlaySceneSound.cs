using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The play scene's sound effects of the wish events (the events name it PlayScene); clips by name through the SoundManager
    public class PlaySceneSound
    {
        public const float UnitMoveSpeed = 6f;
        public const float SignalHearingDistance = 30f;
        public static readonly PlaySceneSound Instance = new();

        // The effect flies from the shrine along its path; the time it takes at the given speed
        public float SFX_BasickUnitMove(Vector2 from, float pathLength, float speed = UnitMoveSpeed)
        {
            Play("SFX_BasickUnitMove");
            // Duration is length divided by speed, with the length floored at 0.1. A 12-unit path
            // at 6 takes 2 s. A zero-length path still takes 0.1 / 6, about 0.017 s.
            return Mathf.Max(pathLength, 0.1f) / speed;
        }

        // A signal heard only from near enough
        public void SFX_EventShrineSignal(float distance)
        {
            // Inclusive: at exactly 30 units the signal still plays.
            if (distance <= SignalHearingDistance) Play("SFX_EventShrineSignal");
        }

        public void SFX_KamiShake() => Play("SFX_KamiShake");
        public void SFX_KamiShield() => Play("SFX_KamiShield");
        public void SFX_EventLoveLoveSignal() => Play("SFX_EventLoveLoveSignal");
        public void SFX_ButtonChips() => Play("SFX_ButtonChips");
        public void SFX_Error1() => Play("SFX_Error1");

        /// <summary>
        /// Silent when no SoundManager exists.
        /// </summary>
        static void Play(string clip) => SoundManager.Instance?.Play(clip);
    }
}
