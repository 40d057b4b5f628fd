/*
 * Scene handler for the gallery. On load it initializes and opens the gallery UI, on unload it
 * stops all audio, and PlayGallery replays the scenario for an event in the scenario scene.
 */
using Cysharp.Threading.Tasks;
using GPM.UI;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utage;

namespace Obmelia
{
    public class GallerySceneHandler : OdinSingleton<GallerySceneHandler>, ISceneHandler
    {
        [SerializeField] public GalleryUI _galleryUI;

        #region UNITY_SCENE

        public async UniTask OnSceneLoad()
        {
            _galleryUI.Init();
            await _galleryUI.OpenUI();
        }

        public async UniTask OnSceneUnload()
        {
            AudioService.Instance.StopAll();
        }

        #endregion


        public async UniTask PlayGallery(EventID eventID)
        {
            // Reverse lookup of the gallery label for eventID. First throws
            // InvalidOperationException if no entry maps to it, and this happens before any scene
            // change.
            var gallery = Obmelia.Constants.GalleryDicSetting.First(x => x.Value == eventID).Key;

            // The scene change is awaited first; enabling galleries, setting the name parameter
            // and starting the scenario all come after it.
            await SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.SCENARIO_SCENE);

            Debug.Log("[PlaySceneHandler] 스태이터스 요청");
            ScenarioManager.Instance.EnableGalleryScene(gallery);
            ScenarioManager.Instance.SetParameter("PlayerName", ModelManager.Instance.ModelUser.GetPlayerData().Name);
            Debug.Log("[PlaySceneHandler] 스태이터스 호출");
            Debug.Log("[PlaySceneHandler] label : " + gallery);
            await ScenarioManager.Instance.StartScenario(ScenarioManager.Instance.Engine.Scenario.FindLabel(gallery));
        }
        
        public static void DataCheck()
        {
            if(ModelManager.Instance.ModelUser.HasPlayerData() == false)
            {
                PopupOpenProvider.Instance.OpenNamePopup();
                return;
            }
            
            // Only reached when player data exists; the scene change is not awaited.
            SceneChangerContainer.Instance.ChangeScene(Obmelia.Constants.SceneIndex.MAIN_SCENE);
        }
    }
}
