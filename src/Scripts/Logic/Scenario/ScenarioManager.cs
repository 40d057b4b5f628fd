/*
 * Holds parameter and column names used with the Utage engine, plus a singleton that starts
 * scenarios on it. StartScenario runs BeforeScenarioProcess, jumps to a label, waits for the
 * engine to stop playing, then runs AfterScenarioProcess, so IsPlaying and the start/end callbacks
 * change in that order. Other code pushes values into engine parameters through SetParameter and
 * unlocks gallery entries by category through EnableGalleryScene.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Utage;

namespace Obmelia
{
    public static class ScenarioParamter
    {
        public const string PlayerNameID = "PlayerName";
        public const string NarrationText = "NarrationText";
        public const string ShowMosaic = "ShowMosaic";

        /// <summary>
        /// Each character maps to a name suffix; MC and NONE get an empty suffix.
        /// </summary>
        public static readonly Dictionary<CharacterID, string> NickNameKey = new Dictionary<CharacterID, string>() {
            { CharacterID.MC   , ""},
            { CharacterID.HIGH , "_High"},
            { CharacterID.LOW  , "_Low"},
            { CharacterID.NONE , ""},
        };
    }

    public class ScenarioManager : OdinSingleton<ScenarioManager>
    {
        public AdvEngine _advEngine;

        public System.Action _onScenarioStart;
        public System.Action _onScenarioEnd;
        
        public AdvEngine Engine => _advEngine;
        public bool IsPlaying { get; set; }
        public bool IsScenarioSceneLoad { get; set; }
        public System.Action OnScenarioStart { get => _onScenarioStart; set => _onScenarioStart = value; }
        public System.Action OnScenarioEnd { get => _onScenarioEnd; set => _onScenarioEnd = value; }

        public void Init()
        {
            Debug.Log("ScenarioManager Init Call");
            // Clears both callbacks, dropping every subscriber added before this call.
            OnScenarioStart = null;
            OnScenarioEnd = null;
        }

        public async UniTask LoadScenarioScene()
        {
            await SceneChangerContainer.Instance.LoadScene(Constants.SceneIndex.SCENARIO_SCENE);
        }

        public async UniTask UnloadScenarioScene()
        {
            await SceneChangerContainer.Instance.UnLoadScene(Constants.SceneIndex.SCENARIO_SCENE);
        }


        public async UniTask PlayNarration(string text)
        {
            // The narration text is set before the scene change, so it is already in the engine
            // parameters when the narration scene loads.
            SetParameter( ScenarioParamter.NarrationText, text );
            await SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.NARRATION_SCENE);
        }
        
        public async UniTask StartScenario(string label, CancellationToken ct)
        {
            await UniTask.Yield();
            BeforeScenarioProcess();
            Engine.JumpScenario( label );
            // plays until the scenario ends
            await UniTask.WaitUntil(() => !Engine.IsPlaying, cancellationToken: ct);
            AfterScenarioProcess();
        }
        
        public async UniTask StartScenario(string label)
        {
            await StartScenario( label, CancellationToken.None );
        }

        public void BeforeScenarioProcess()
        {

            IsPlaying = true;
            IsScenarioSceneLoad = false;
            OnScenarioStart?.Invoke();
            
            // Started without awaiting, so the scenario can begin before localization setup
            // finishes.
            LocalizeManager.Init().Forget();
        }

        public void AfterScenarioProcess()
        {

            IsPlaying = false;
            IsScenarioSceneLoad = false;
            OnScenarioEnd?.Invoke();
        }

        public void SetParameter(string paramName, object value)
        {
              Engine.Param.SetParameter( paramName, value );
        }


        public void EnableGalleryScene(string galleryLabel)
        {
            var pendingGalleries = new List<AdvSceneGallerySettingData>();

            // Every scene setting whose Category equals galleryLabel is enabled. With no match
            // nothing changes, and entries are never disabled here.
            for( var i = 0; i < Engine.DataManager.SettingDataManager.Scenes.List.Count; i++ ) {
                var data = Engine.DataManager.SettingDataManager.Scenes.List[i];

                if( data.Category == galleryLabel ) {
                    pendingGalleries.Add( data );
                }
            }
            if( pendingGalleries.Count > 0 ) {
                foreach( var gallery in pendingGalleries ) {
                    gallery.Enabled = true;
                }
            }
        }
    }
}
