/*
 * An NPC spot object that can play a one-shot show animation at night, once the mini game's
 * initial NPC movement has been cancelled, and awards a part-clear score when it does.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Shrine.MainSector;
using UnityEngine;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineMainSectorGirl1 : SpotObject, IAnimationNPC
    {
        [SerializeField]
        public Animator _animator;

        /// <summary>
        /// Both must hold: the current time is night, and the initial movement token source has
        /// already been cancelled.
        /// </summary>
        public bool CanPlayAnimation => Metadata.GameData.CurrentTime == TimeID.Night
                                        && AtceMiniGameController.Instance.InitialNpcMovementTokenSource
                                            .IsCancellationRequested;

        public float PlayAnimation()
        {
            show_ani.Play(_animator.transform.parent.gameObject);

            Metadata.Instance.ScoreController
                .AddScoreNormalSafe(FairyESCODE.c14_y07_h07.ToString(),
                    ESCodeList.STR_Y07_C14_H07_MINIGAME_PARTCLEAR);

            show_ani.SetAnimPositionScale(
                    _animator.GetFloat("Length"),
                    _animator.transform.position)
                .Forget();

            return show_ani.GetAnimClipLength(_animator);
        }

        public override void Show()
        {
            base.Show();
            // Each Show returns the animator to its day state.
            _animator.Play("day");
        }
    }
}
