/*
 * A scripted move of the player into a room, which can be set whenever no save is loading. Normal
 * play shows the in-game UI, hides the UI with the ROOM input colour and waits. It then syncs the
 * player to the PlayerRoom_SpawnPoint transform from the addressable object list, shows the player
 * UI between waits and disables its object. Gallery play returns at once.
 */
#region

using Cysharp.Threading.Tasks;
using DG.Tweening;
using GPM.PlayScene.Event;
using Obmelia.PlayScene.Base;
using UnityEngine;

#endregion

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// Unlike the other events, this class implements only the base class and no start interface.
    /// </summary>
    public class MioFindRabbit1 : MonoBehaviourEventBase
    {
        #region 인스펙터

        [SerializeField] public GameObject _eventPlayerRoom;

        #endregion


        #region 변수

        /// <summary>
        /// Only the save-load flag is checked, with no started-ID test, so nothing here stops the
        /// event from being set again after it has run.
        /// </summary>
        public override bool CanSet => StoryManager.Instance.IsSaveLoad == false;

        #endregion


        #region 라이프사이클

        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            FuncActivate = Activate;
            FuncDeactivate = Deactivate;
            FuncPlay = Play;
        }


        public override bool Activate()
        {
            gameObject.SetActive(true);
            return true;
        }

        public override bool Deactivate()
        {
            gameObject.SetActive(false);
            return true;
        }

        #endregion


        #region 로직

        public override async UniTask Play(bool isGallery)
        {
            if (isGallery)
            {
                return;
            }

            await StartEvent();
            await MovePlayerToRoom();
            await EndEvent();
            gameObject.SetActive(false);
        }


        public async UniTask StartEvent()
        {
            await UIManager.Instance.Show<IngameUI>();
            await UIManager.Instance.Hide(false, default, InputColorPanel.Color.ROOM);
            // The delay is not time-scale independent and runs on Update: 1000 ms of scaled time,
            // so at a time scale of 0.5 it lasts two real seconds.
            await UniTask.Delay(1000, false, PlayerLoopTiming.Update);
        }

        public async UniTask MovePlayerToRoom()
        {
            // The player is synced to the spawn point before the 600 ms wait, and the player UI
            // appears only after that wait.
            PlayerManager.Instance.SyncPlayerPosition((Transform)AddressableManager.Instance.ObjectList["PlayerRoom_SpawnPoint"]);
            await UniTask.Delay(600, false, PlayerLoopTiming.Update);
            await UIManager.Instance.Show<PlayerUI>();
            await UniTask.Delay(1000, false, PlayerLoopTiming.Update);
        }


        public static async UniTask EndEvent()
        {
        }

        #endregion


        #region 백그라운드

        #endregion
    }
}
