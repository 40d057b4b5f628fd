using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    // The "show" effect an NPC plays: shown on its object, placed at the NPC and kept for the clip's length.
    public static class show_ani
    {
        public static GameObject Current { get; private set; }
        public static Vector3 Position { get; private set; }

        public static void Play(GameObject target)
        {
            Current = target;
            target.SetActive(true);
            var animator = target.GetComponentInChildren<Animator>(true);
            if (animator != null) animator.Play("show");
        }

        public static async UniTask SetAnimPositionScale(float length, Vector3 position)
        {
            Position = position;
            await UniTask.Delay((int)(Mathf.Max(0f, length) * 1000));
        }

        public static float GetAnimClipLength(Animator animator) => animator.GetCurrentAnimatorStateInfo(0).length;
    }
}
