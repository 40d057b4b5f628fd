/*
 * Drives the rabbit NPC: ApplyPlayData dresses its Spine skeleton from saved outfit data, and a
 * click that is not part of a drag runs Show, which logs a touch line, plays a warp-in effect and
 * shrinks the rabbit.
 */
using Cysharp.Threading.Tasks.Linq;
using DG.Tweening;
using MPack;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MioHome.MioRoom.Rabbit
{
    public class Rabbit : NPC, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public override NpcID ID => NpcID.Rabbit;

        private Vector3? _baseSpineScale;

        public override void ApplyPlayData()
        {
            var equipData = gamePlayData.MioHome.OutfitEquips[ID];
            if (equipData.BehindClipping) _spine.skeleton.SetSlotsToSetupPose();

            // Only the EquipID equal to the saved one is applied, using its enum name as both slot
            // and attachment name.
            for (int i = 0; i < (int)EquipID.Size; i++)
            {
                EquipID equipID = (EquipID)i;

                if (equipData.EquipID != equipID) continue;
                _spine.skeleton.SetAttachment(equipID.ToString(), equipID.ToString());
            }
        }

        public override void Show()
        {
            if (interactable == false) return;
            gamePlayUIRoot.ActionLog.MessagesAdd(gamePlayScene.Lang.Main.MioHome.Actors.GetActor(ID, 0).GetTalk(ActorData.Talk.OnTouch));

            devilAnimator.CrossFade(DevilVFX.VFXs[DevilVFX.VFXID.WarpIn].Clip ,0.25f);
            devilAnimator.transform.position = transform.position;
            devilAnimator.GetComponent<SkeletonGraphic>().AnimationState.AddEmptyAnimation(0, 1f, 1f);
            gamePlayTouch.TouchBlocksAdd(this);
            DOTween.Kill(transform);
            // Touch stays blocked for two seconds, until this empty delayed sequence completes.
            DOTween.Sequence().SetDelay(2).OnComplete(() => gamePlayTouch.TouchBlocksRemove(this));
            // The first scale seen is cached so repeated touches always land at a tenth of it,
            // e.g. (1, 1, 1) gives (0.1, 0.1, 0.1), instead of shrinking further.
            if (_baseSpineScale == null) _baseSpineScale = _spine.transform.localScale;
            _spine.transform.localScale = _baseSpineScale.Value * 0.1f;
            _spine.skeleton.SetSlotsToSetupPose();
            _devil.gameObject.SetActive(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_touch.MainTouch.IsDraging.Value) return;
            Show();
        }
    }
}
