/*
 * Drives a hotel-lobby event: Activate and Deactivate show or hide the serialized lobby object and
 * always report success, while Play defers to CommonUniTask. WalkToLobbyAsync removes the event's
 * mesh, calls Goto, and resumes only once the player has crossed left of the wall line, then
 * places the player and ends the cutscene. ReceiveItemAsync and the static MoveToLobbyEndAsync set
 * facing and idle state on the PlayerCharacter singleton, which all three steps share.
 */
using DG.Tweening;
using Obmelia.Controller;
using Obmelia.Movement;
using Obmelia.UI;
using Cysharp.Threading.Tasks;
using System;
using System.Threading;
using UnityEngine;
using static CommonAction;
using static DG.Tweening.DOTweenModuleUnityVersion;
using static GameManager;
using static ObmeliaCutscene;
using static PlayerCharacter;

namespace Obmelia.PlayScene.Event
{
    public class EndHotelHelp : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventLobby;

        public override bool CanSet => false;

        public override async UniTask Play(bool isGallery)
        {
            await CommonUniTask();
        }

        public override bool Activate()
        {
            _eventLobby.SetActive(value: true);
            return true;
        }

        public override bool Deactivate()
        {
            _eventLobby.SetActive(value: false);
            return true;
        }

        public override void Init(EventID eventID)
        {
            EventID = eventID;
        }

        public async UniTask WalkToLobbyAsync()
        {
            // Looks up "mesh" under the grandparent; Transform.Find returns null when no such
            // child exists, so a missing object throws here before anything else runs.
            GameObject eventMesh = transform.parent.parent.Find("mesh").gameObject;
            Destroy(eventMesh);
            Goto();
            CommonAction.Flash();
            // Polls each frame until the player's x drops below findLeftWall_X minus one; with the
            // wall at 10, it resumes once x is under 9.
            await UniTask.WaitUntil(() => PlayerCharacter.Instance.UnitController.Transform.position.x < (double)Fields.findLeftWall_X - 1.0);
            PlayerCharacter.Instance.UnitController.Translate(new Vector2((float)Fields.findLeftWall_X, 0.0f));
            ObmeliaCutscene.BlackEnd();
            PlayerCharacter.Instance.CutsceneSequence = null;
            CommonAction.TriggerGalleryNotification(SituationID.StartWaiting);
        }

        public async UniTask ReceiveItemAsync()
        {
            PlayerCharacter.Instance.UnitController.Facedir = Direction.Left;
            PlayerCharacter.Instance.Animator.IsIdle = true;
            ObmeliaUI.Instance.SwitchTo(EUINumber.PlayerControl, false);
            var chikku = CommonAction.Shutter(true);
            var header = CommonAction.Header(ConditionItemID.Item_Chikusei.Name(), "アイテムを手に入れた、６段変速付き玄関つって段差のある出口ドア");
            CommonAction.Flash();
            PlayerCharacter.Instance.UnitController.MoveableAxis0 = MoveableAxis.Lock;
            PlayerCharacter.Instance.UnitController.MoveableAxis0 = MoveableAxis.X;
        }

        public static async UniTask MoveToLobbyEndAsync()
        {
            PlayerCharacter.Instance.UnitController.Translate(new Vector2((float)Fields.LobbyEnd_X, 0.0f));
            PlayerCharacter.Instance.UnitController.Facedir = Direction.Left;
            PlayerCharacter.Instance.Animator.IsIdle = true;
            CommonAction.TriggerGalleryNotification(SituationID.BackRoom);
        }
    }
}
