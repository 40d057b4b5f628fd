/*
 * Runs an introduction event that can be set only while no save is loading and the JULIA_STARTED
 * ID is not yet started. Normal play shows and hides the lighthouse UI, shows the player UI,
 * awaits 3.Wfs() and hides it again, awaits the talk and closing steps, disables its object and
 * writes true under the IngameFirstIntroduction store key. Gallery play returns at once.
 */
#region

using Cysharp.Threading.Tasks;
using DG.Tweening;
using GPM.PlayScene.Event;
using Obmelia.PlayScene.Beach;
using Obmelia.PlayScene.LightHouse;
using UnityEngine;
using Utility;

#endregion

namespace Obmelia.PlayScene.Event
{
    public class JuliaIntroduction : MonoBehaviourEventBase, ISpotEnterStart<Beach.Beach>, IAutoStartEvent
    {
        #region 인스펙터

        [SerializeField] public GameObject _eventBeach;

        #endregion


        #region 변수

        public Sequence _sequence;

        public override bool CanSet => StoryManager.Instance.IsSaveLoad == false &&
                                       StoryManager.Instance.CheckEventIDStarted((uint)EventID.JULIA_STARTED) == false;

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


            await StartIntroduction();
            await ShowPlayer();
            await PlayTalk();
            await EndIntroduction();
            gameObject.SetActive(false);
            // The store flag is written only on the non-gallery path and only after the object is
            // disabled, so gallery replays leave IngameFirstIntroduction unchanged.
            StoryManager.Instance.Store.SetValue("IngameFirstIntroduction", true);
        }


        public async UniTask StartIntroduction()
        {
            await UIManager.Instance.Show<LightHouseUI>();
            // Hide is called here with no arguments, whereas the other events pass an input
            // colour.
            await UIManager.Instance.Hide();
        }

        public async UniTask ShowPlayer()
        {
            await UIManager.Instance.Show<PlayerUI>();
            await 3.Wfs();
            await UIManager.Instance.Hide();
        }

        public async UniTask PlayTalk() { }


        public static async UniTask EndIntroduction()
        {
        }

        #endregion


        #region 백그라운드

        #endregion
    }
}
