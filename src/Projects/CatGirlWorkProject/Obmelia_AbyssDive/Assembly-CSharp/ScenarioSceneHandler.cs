/*
 * Runs the story scene's entry and exit, and holds its audio listener, 2D lighting manager and
 * story engine. On load it sets the cursor image, awaits removal of Spine objects, and awaits the
 * scenario title. Only after those steps does it hook a handler onto every button click, and
 * unload removes that handler.
 */
using System;
using Cysharp.Threading.Tasks;
using SkySystem.Spine;
using UnityEngine;
using Utage;
using Debug = UnityEngine.Debug;

namespace Obmelia
{
    public partial class ScenarioSceneHandler : OdinSingleton<ScenarioSceneHandler>, ISceneHandler
    {
        [SerializeField] public AudioListener _audioListener;

        [SerializeField] public FunkyCode.LightingManager2D _lightingManager2D;

        public AdvEngine _advEngine;
        
        public AdvEngine Engine => _advEngine;

        public async UniTask OnSceneLoad()
        {
            gameManager.loadingScreen.SwitchCursorImage(false);
            await HAnimationController.Instance.RemoveSpineObjects();
            await jumpScriptManager.ScenarioTitleOn();
            // Must stay paired with the removal in OnSceneUnload. Loading twice without unloading
            // adds the same delegate twice, so the handler would run twice per click.
            CustomStandardInputModule.Instance.OnAnyButtonClick += EventActiveButtonShow.Instance.ActiveButtonOffView;
        }
        public async UniTask OnSceneUnload()
        {
            CustomStandardInputModule.Instance.OnAnyButtonClick -= EventActiveButtonShow.Instance.ActiveButtonOffView;
        }

        public void SetAudioListener(bool enabled)
        {
            _audioListener.enabled = enabled;
        }

        public void SetShadowColor(Color color)
        {
            _lightingManager2D.SetAmbientLight (color);
            _lightingManager2D.hideLightsInEditorMode = false;
        }
        
        public bool IsLookingEnable()
        {
            return HAnimationController.Instance.IsAnimationOn || IsScenarioNoneChat();
        }
        
    }
}
