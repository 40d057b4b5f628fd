/*
 * Builds DOTween sequences that callers can chain or await: one fades every sprite under a set of
 * sorting groups together, the other slides a ProCamera2D target onto the first object of a
 * component type. Each joins its tweens into one sequence, so all of them start together and the
 * sequence ends with the longest.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

namespace Plugins.Extensions
{
    // Tweens over a sector's parts: the sprites of its sorting groups, and the camera brought onto a sector's backdrop
    public static class HotelSequenceExtensions
    {
        /// <summary>
        /// Inactive sprites are included; with no groups or no sprites, the empty sequence
        /// completes at once.
        /// </summary>
        public static Sequence DOFade(this IEnumerable<SortingGroup> groups, float alpha, float duration)
        {
            var sequence = DOTween.Sequence();
            foreach (var group in groups)
                foreach (var renderer in group.GetComponentsInChildren<SpriteRenderer>(true))
                    sequence.Join(renderer.DOFade(alpha, duration));
            return sequence;
        }

        /// <summary>
        /// FindObjectOfType returns an active object only; if the camera or target is missing, an
        /// empty sequence is returned so callers can still chain it. The target's z is ignored.
        /// </summary>
        public static Sequence FocusOnBackcrop<T>(this ProCamera2D camera, float duration = 0.5f) where T : Component
        {
            var sequence = DOTween.Sequence();
            var target = Object.FindObjectOfType<T>();
            if (camera == null || target == null) return sequence;
            var position = target.transform.position;
            sequence.Join(DOTween.To(() => camera.TargetX, x => camera.TargetX = x, position.x, duration));
            sequence.Join(DOTween.To(() => camera.TargetY, y => camera.TargetY = y, position.y, duration));
            return sequence;
        }
    }
}
