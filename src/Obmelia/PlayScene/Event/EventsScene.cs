using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The event scenes: the heroine's room where a wish shows its effect, and the camera's way back to the player
    public class EventsScene
    {
        public static readonly EventsScene Instance = new();

        public readonly Room EventMioRoom = new();

        /// <summary>
        /// The limit box exit transition finishes first, and only then does camera follow resume.
        /// </summary>
        public async UniTask CameraRecoverMove1()
        {
            await ProCamera2DInitLimitBox.Default.TransitionExitAsync();
            ControllableCamera2D.Instance.ConfirmCameraTargetPos();
        }

        public class Room
        {
            public void PlayBackgroundEffect(ParticleSystem effect)
            {
                // A null effect is ignored. The object is activated before Play, since an inactive
                // particle system does not play.
                if (effect == null) return;
                effect.gameObject.SetActive(true);
                effect.Play();
            }
        }
    }
}
