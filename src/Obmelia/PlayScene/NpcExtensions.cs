/*
 * Small extension helpers for spots, animators and sprite renderers used across the play scene.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    public static class NpcExtensions
    {
        /// <summary>
        /// The key is SPOT_ followed by the enum member's name, e.g. SPOT_Beach.
        /// </summary>
        public static string ToLocalization(this SpotID spotID) => LocalizeManager.LocalizeText($"SPOT_{spotID}");

        public static void SetSpeed(this Animator animator, float speed) => animator.speed = speed;

        // Usable objects show in full colour, the others greyed
        public static void SetInteractableColor(this SpriteRenderer renderer, bool interactable)
        {
            if (renderer != null) renderer.color = interactable ? Color.white : Color.gray;
        }
    }
}
