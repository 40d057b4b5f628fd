/*
 * Waits the delay, then shakes the play camera with BaseStrength times a per-kind scale, awaiting
 * the shake's end.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene;
using UnityEngine;

namespace Tuning.Character.Enemy
{
    // Shakes the play camera; the forced base parameters set the strength of the next shakes
    public static class Shaker
    {
        public static float BaseStrength = 0.2f;
        public static Vector2 LastDirection;

        /// <summary>
        /// Strength is the range over frequency: min 0.1, max 0.5, frequency 2 gives 0.2.
        /// </summary>
        public static void SetForceBaseParameter(float min, float max, float frequency) => BaseStrength = (max - min) / frequency;

        public static UniTask ShakeMedium(float duration, SkillDirection direction, float delay) => Shake(duration, direction, delay, 1f);

        /// <summary>
        /// Scale 1.5, so a base of 0.2 shakes at 0.3.
        /// </summary>
        public static UniTask ShakeVerticalFree(float duration, SkillDirection direction, float delay) => Shake(duration, direction, delay, 1.5f);

        static async UniTask Shake(float duration, SkillDirection direction, float delay, float scale)
        {
            // The direction is only recorded here; the shake itself gets no direction, and any
            // unlisted value maps to right.
            LastDirection = direction switch
            {
                SkillDirection.Up => Vector2.up, SkillDirection.Down => Vector2.down,
                SkillDirection.Left => Vector2.left, _ => Vector2.right,
            };
            await Waiter.Second(delay);
            var shake = CameraController.Instance != null ? CameraController.Instance.TimedShake(duration, BaseStrength * scale) : null;
            // With no camera or tween, waiting the duration keeps the caller's timing.
            if (shake == null) await Waiter.Second(duration);
            else await shake.AsyncWaitForCompletion();
        }
    }
}
