/*
 * Runs the first entry into the lighthouse spot. It can be set only while no save is loading, the
 * lighthouse is in its Active phase with a FlushCount of zero, and the FIRST_LIGHTHOUSE_ENTER ID
 * is not yet started. Normal play turns off the lighthouse's off sprite and both light effects,
 * places the player, hides the in-game and bottom UI after fixed waits, rotates the lighthouse
 * axis and fades in the event stone, then shows the player UI and closes with the LIGHTHOUSE input
 * colour. Gallery play skips the player UI event and jumps straight to the lighthouse's quick
 * result.
 */
#region

using Cysharp.Threading.Tasks;
using DG.Tweening;
using GPM.PlayScene.Event;
using Obmelia.PlayScene.LightHouse;
using Obmelia.PlayScene.LightHouse.UI;
using Obmelia.PlayScene.Base;
using UnityEngine;
using Utility;

#endregion

namespace Obmelia.PlayScene.Event
{
    public class FirstLightHouseEnter : MonoBehaviourEventBase, ISpotEnterStart<LightHouse.LightHouse>, IAutoStartEvent
    {
        #region 인스펙터

        [SerializeField] public GameObject _eventLighthouseBG;
        [SerializeField] public GameObject _eventLighthouse;

        [Space] [SerializeField] public GameObject[] _timelyRefreshes;

        #endregion


        #region 변수

        /// <summary>
        /// Holds the latest DOTween sequence made by CreateSequence; each call replaces the stored
        /// reference.
        /// </summary>
        public Sequence _sequence;
        /// <summary>
        /// World position the player is snapped to when the entry direction starts, with z kept at
        /// 0.
        /// </summary>
        public readonly Vector3 PlayerSpotPosition = new(-0.301f, -8.43f, 0f);
        public readonly Vector3 Swarm1SpotPosition = new(-2.35f, -6.7f, 0f);
        public readonly Vector3 Swarm2SpotPosition = new(0.138f, -7f, 0f);
        public readonly Vector3 Swarm3SpotPosition = new(-3.17f, -8.2f, 0f);
        public readonly Vector3 Swarm4SpotPosition = new(3f, -7.11f, 0f);

        public override bool CanSet => StoryManager.Instance.IsSaveLoad == false &&
                                       ObmeliaManager.Instance.LightHouse.Phase == LightHousePhase.Active &&
                                       ObmeliaManager.Instance.LightHouse.FlushCount == 0 &&
                                       StoryManager.Instance.CheckEventIDStarted((uint)EventID.FIRST_LIGHTHOUSE_ENTER) == false;

        #endregion


        #region 라이프사이클

        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            FuncActivate = Activate;
            FuncDeactivate = Deactivate;
            FuncPlay = Play;

            // Ref takes _eventLighthouseBG as an out argument, so this call always assigns that
            // field, replacing whatever the inspector set with what Ref yields from
            // _timelyRefreshes for argument 0.
            _timelyRefreshes.Ref(out _eventLighthouseBG, 0);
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
            // Gallery order: PrepareGallery kills the sequence it creates, CreateSequence then
            // stores a new live one, and ShowGalleryResult disables this object last.
            if (isGallery)
            {
                await PrepareGallery();
                CreateSequence();
                ShowGalleryResult();
                return;
            }

            // Normal order: effects off, entry direction, player UI shown, then EndEvent hides the
            // UI and deactivates this object.
            HideLightHouseEffects();
            await PlayEnterDirection();
            await UIManager.Instance.Show<PlayerUI>();
            await EndEvent();
        }


        public async UniTask PrepareGallery()
        {
            await (UIManager.Instance.GetUI<PlayerUI>()).SkipEvent();
            _eventLighthouseBG.SetActiveFast(true);
            _eventLighthouse.SetActiveFast(true);
            // The sequence is created and killed at once, but _sequence keeps that killed
            // reference until the next CreateSequence call.
            CreateSequence().Kill();
        }

        public async UniTask EndEvent()
        {
            // The object is deactivated only after the LIGHTHOUSE-colour hide and CleanUp have
            // both completed.
            await UIManager.Instance.Hide(false, default, InputColorPanel.Color.LIGHTHOUSE);
            await CleanUp();
            gameObject.SetActive(false);
        }

        public Sequence CreateSequence()
        {
            // An assignment expression: the new sequence is stored in _sequence and also returned
            // to the caller.
            return _sequence = DOTween.Sequence();
        }

        public void ShowGalleryResult()
        {
            // Calls QuickGimic on the LightHouse found in the scene, then shows both event
            // lighthouse objects and deactivates this event object.
            FindObjectOfType<LightHouse.LightHouse>().QuickGimic();
            _eventLighthouseBG.SetActiveFast(true);
            _eventLighthouse.SetActiveFast(true);
            gameObject.SetActive(false);
        }

        public void HideLightHouseEffects()
        {
            LightHouse.LightHouse lightHouse = FindObjectOfType<LightHouse.LightHouse>();
            // Turns off the off sprite; each of the two light effects then has its object
            // deactivated and is stopped and paused.
            lightHouse.sprite_off_lighthouse.gameObject.SetActive(false);

            lightHouse.vfx_light1.gameObject.SetActive(false);
            lightHouse.vfx_light1.Stop();
            lightHouse.vfx_light1.Pause();

            lightHouse.vfx_light2.gameObject.SetActive(false);
            lightHouse.vfx_light2.Stop();
            lightHouse.vfx_light2.Pause();
        }

        public async UniTask PlayEnterDirection()
        {
            InputManager.Instance.SetRevertMoving(false, false);
            // 플레이어 불 icon
            (UIManager.Instance.GetUI<PlayerUI>()).PatrolIcon.gameObject.SetActiveFast(false);


            PlayerBase player = FindObjectOfType<PlayerBase>();
            // The player is placed at PlayerSpotPosition and the method waits one second before
            // hiding the in-game UI.
            player.transform.position = PlayerSpotPosition;
            player.transform.DOMove(PlayerSpotPosition, 1f);
            await Utils.WaitForSeconds(1);

            await UIManager.Instance.Hide<IngameUI>();
            {
                // Two realtime delays, 2300 ms then 1200 ms, put 3.5 seconds between the in-game
                // UI hide and the bottom UI hide, and Time.timeScale does not scale them.
                await UniTask.Delay(2300, DelayType.Realtime);

                await UniTask.Delay(1200, DelayType.Realtime);
            }
            
            await UIManager.Instance.Hide<BottomUI>();


            LightHouse.LightHouse light = FindObjectOfType<LightHouse.LightHouse>();


            $"<size=200%>Axis Pos {Vector3.Distance(light.Axis.position, light.transform.position)}</size>".Log();
            // Resetting the axis to identity gives the 2-second tween to -26 degrees on z a known
            // starting angle.
            light.Axis.transform.localRotation = Quaternion.identity;
            // Neither the axis rotation nor the event stone's 2-second fade is awaited, so the
            // method returns while both are still running.
            light.Axis.DORotate(new Vector3(0, 0, -26f), 2f);
            (light.EventStone.gameObject.GetComponent<SpriteRenderer>()) .DOFade(1, 2f);
        }


        public static async UniTask CleanUp()
        {
        }

        #endregion


        #region 백그라운드

        #endregion
    }
}
