/*
 * Scene handler for the play scene. Loading raises frame rendering quality and enables the
 * raycasters and UI root; unloading stops audio, lowers quality and disables the raycasters. It
 * also pushes the player's name into the scenario parameters when localization data is applied.
 * Its static helpers pick the next scene from the current event or the data-download state.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GPM.UI.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Obmelia
{
    public class PlaySceneHandler : OdinSingleton<PlaySceneHandler>, ISceneHandler, ILocalizable
    {
        [SerializeField] public BaseRaycaster[]    _raycasters;
        [SerializeField] public Camera             _objectCamera;
        [SerializeField] public GameObject         _uiParent;
        [SerializeField] public GameObject         _objectParent;

        public Camera ObjectCamera => _objectCamera;

        public bool IsPlayDataApplying { get; set; } = false;

        #region UNITY_SCENE

        public async UniTask OnSceneLoad()
        {
            ActionFrameHandler.SetFrameRenderingQuality(ActionFrameHandler.FrameRenderingQuality.High);
            SetActiveRaycaster(true);
            SetActiveUIParent(true);
            await UniTask.Yield();
        }

        public async UniTask OnSceneUnload()
        {
            AudioService.Instance.StopAll();
            ActionFrameHandler.SetFrameRenderingQuality(ActionFrameHandler.FrameRenderingQuality.Low);
            SetActiveRaycaster(false);
            await UniTask.Yield();
        }

        #endregion

        public async UniTask ApplyLocalizeData()
        {
            Debug.LogFormat("<color=orange>PlayScene :: ApplyLocalizeData()</color>");
            
            ScenarioManager.Instance.SetParameter(ScenarioParamter.PlayerNameID, ModelManager.Instance.ModelUser.GetPlayerData().Name);
            
            await UniTask.Yield();
        }
        
        public void SetActiveRaycaster(bool isActive) {
            foreach( var raycaster in _raycasters ) {
                raycaster.enabled = isActive;
            }
        }

        public void SetActiveUIParent(bool isActive) {
            _uiParent.SetActive(isActive);
        }

        /// <summary>
        /// This method switches the object root and its camera on or off together.
        /// </summary>
        public void SetActiveObjectParent(bool isActive) {
            _objectParent.SetActive(isActive);
            _objectCamera.enabled = isActive;
        }
        
        public static void EventCheck()
        {
            // Reads the first server only, so Servers must hold at least one entry or the index
            // throws.
            EventID eventID = EventMessageHandler.Instance.Servers[0].EventProvider.CurrentEventID.Value;
            
            // With no current event the gallery scene opens at once. Otherwise the event scenario
            // plays first, and the gallery scene opens when that task completes. Neither branch is
            // awaited, since this method returns void.
            if (eventID == EventID.None)
                SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.GALLERY_SCENE);
            else
                PlayScenarioEvent()
                    .ContinueWith(() => SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.GALLERY_SCENE));
        }
        
        public static void DataCheck()
        {
            // If data is already downloaded, go to the title scene. Otherwise only a download
            // request is made, and no scene change happens here.
            if (ModelManager.Instance.ModelIntro.CheckDataDownload())
                SceneChangerContainer.Instance.ChangeScene(Obmelia.Constants.SceneIndex.TITLE_SCENE);
            else
                ModelManager.Instance.ModelIntro.RequestDataDownload();
        }
        
        #region Private

        async static UniTask PlayScenarioEvent()
        {
            // Enables every gallery entry in the GALLERY_EVENT category and starts at the label of
            // the same name, so the category and the label must share that string.
            ScenarioManager.Instance.EnableGalleryScene("GALLERY_EVENT");
            ScenarioManager.Instance.SetParameter("PlayerName", ModelManager.Instance.ModelUser.GetPlayerData().Name);
            await ScenarioManager.Instance.StartScenario(ScenarioManager.Instance.Engine.Scenario.FindLabel("GALLERY_EVENT"));
        }

        #endregion
    }
}
