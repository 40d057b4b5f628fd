/*
 * Runs a short event that fades the screen out, stores a callback that fades out the reserved BGM
 * over 0.5, runs Aria, fades back in and finishes. It sets no save flag and needs no setup.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using Obmelia.PlayScene;
using Obmelia.Sound;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TreasureEvent01_3 : MonoBehaviourEventBase, ISleepStart, IAutoStartEvent
    {
        #region UnityEditor

        [SerializeField] public GameObject[] _timelyRefreshes;

        #endregion

        public override bool CanSet => true;
        public override void Init(EventID eventID)
        {
        }

        public override bool Activate() => true;
        public override bool Deactivate() => true;

        /// <summary>
        /// イベント本編。
        /// </summary>
        public override async UniTask Play(bool isGallery)
        {
            await Fadeout(false);
            // The BGM fade is stored in _animationAction rather than run here, so it happens only
            // when base-class code invokes that callback.
            _animationAction = () =>
            {
                BGMManager.Instance.FadeOut(BGMManager.Instance.ReservedBGMName, 0.5f);
            };
            await Aria();
            await Fadein(false);
            await FinishingAction();
        }

        public UniTask ArchiveComplete()
        {
            // Returns an already-completed task, so awaiting it finishes at once.
            return UniTask.CompletedTask;
        }
    }
}
