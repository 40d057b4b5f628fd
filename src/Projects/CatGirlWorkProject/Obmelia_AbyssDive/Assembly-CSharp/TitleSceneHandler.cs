/*
 * Runs the title scene. On load it fades the screen in, initializes the load, gallery and option
 * panels, and shows the logo until input. It then starts looping BGM and ambience and reveals the
 * title menu. UI raycasters stay off through this sequence and come on only after the title
 * panel's animation time has passed. The handler also applies localized labels, saves volume and
 * language on unload, and launches the game modes through jumpScriptManager.
 */
using DG.Tweening;
using System;
using CI.QuickSave;
using Cysharp.Threading.Tasks;
using MyBox;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utage;

namespace Obmelia
{
    public partial class TitleSceneHandler : OdinSingleton<TitleSceneHandler>, ISceneHandler, ILocalizable
    {
        /// <summary>
        /// All of these are toggled together by SetActiveRaycaster to block or allow UI input.
        /// </summary>
        [SerializeField] public BaseRaycaster[] _raycasters;

        [Space()]
        [SerializeField] public GameObject _warningPanel;

        [SerializeField] public Text _warningText;

        [SerializeField] public GameObject _logoPanel;

        [SerializeField] public GameObject _titlePanel;

        [Space()]
        [SerializeField] public TitleScene.TitleButton _newGameButton;

        [SerializeField] public TitleScene.TitleButton _loadGameButton;
        [SerializeField] public TitleScene.TitleButton _galleryButton;

        [SerializeField] public TitleScene.TitleButton _optionButton;

        [SerializeField] public TitleScene.TitleButton _exitButton;

        [Space()]
        [SerializeField] public LoadUI _loadUI;

        [SerializeField] public GalleryUI _galleryUI;
        [SerializeField] public OptionUI _optionUI;

        [Space()]
        [SerializeField]
        public AudioClip _bgmAudioClip;

        [SerializeField] public AudioClip _ambienceAudioClip;

        public async UniTask OnSceneLoad()
        {
            DebugManager.Instance.Build();
            // Awaited so panel setup starts only after the fade-in finishes.
            await gameManager.screenEffector.ScreenFadeIn(gameManager.originFadeTime);
            
            // Input stays off while panels initialize, so nothing half-ready can be clicked.
            SetActiveRaycaster(false);
            
            _loadUI.Init();
            _galleryUI.Init();
            _optionUI.Init();
            
            _warningPanel.SetActive(false);
            _logoPanel.SetActive(true);
            _titlePanel.SetActive(false);

            await WaitForInput(true, false);
            // Switched off again after the logo wait, so the transition to the title can't be
            // clicked through.
            SetActiveRaycaster(false);
            
            // Music starts only after that first input, with both tracks looping.
            PlaySound();

            _warningPanel.SetActive(false);

            await gameManager.screenEffector.RunImageScreen(30, 0, 4f);

            _logoPanel.SetActive(false);
            _titlePanel.SetActive(true);
            // Both tweens run over originFadeTime without being awaited. The delay below uses the
            // same time, so input returns once they finish.
            _titlePanel.GetComponent<CanvasGroup>().DOFade(1, gameManager.originFadeTime);
            _titlePanel.GetComponent<RectTransform>().DOAnchorPos(Vector3.zero, gameManager.originFadeTime);
            
            await UniTask.Delay(TimeSpan.FromSeconds(gameManager.originFadeTime));
            SetActiveRaycaster(true);
        }

        public async UniTask OnSceneUnload()
        {
            await UniTask.CompletedTask;

            // Saves the current volume and language settings when leaving the title.
            VolumeManager.Instance.SaveVolume();
            MonoBehaviourSingleton<LocalizeManager>.Instance.SaveLocalize();
            
        }
        
        public async UniTask ApplyLocalizeData()
        {
            // General TMP localization runs first. The button labels and warning text are then set
            // from keys in the Menu table, each awaited in turn.
            await LocalizeManager.Instance.ApplyLocalizeTMP();
        
            {
                await LocalizeManager.Instance.ApplyLocalizeTMPLanguageKey(_newGameButton.label, "Menu", "Txt_Newgame");
                await LocalizeManager.Instance.ApplyLocalizeTMPLanguageKey(_loadGameButton.label, "Menu", "Txt_Loadgame");
                await LocalizeManager.Instance.ApplyLocalizeTMPLanguageKey(_galleryButton.label, "Menu", "Txt_Galgame");
                await LocalizeManager.Instance.ApplyLocalizeTMPLanguageKey(_optionButton.label, "Menu", "Txt_Option");
                await LocalizeManager.Instance.ApplyLocalizeTMPLanguageKey(_exitButton.label, "Menu", "Txt_Exit");
                await LocalizeManager.Instance.ApplyLocalizeTMPLanguageKey(_warningText, "Menu", "Txt_Warning");
            }
            
            // The sub-panels localize themselves after the title's own labels.
            await _loadUI.ApplyLocalizeData();
            await _galleryUI.ApplyLocalizeData();
            await _optionUI.ApplyLocalizeData();
        }

        public void SetActiveRaycaster(bool isActive)
        {
            _raycasters.ForEach(x => x.enabled = isActive);
        }

        public void PlaySound()
        {
            // Both channels loop until stopped. StopSound clears the whole BGM and Ambience
            // channels, not only these clips.
            SoundManager.Instance.Play(SoundType.BGM, _bgmAudioClip, true);
            SoundManager.Instance.Play(SoundType.Ambience, _ambienceAudioClip, true);
        }

        public void StopSound()
        {
            SoundManager.Instance.Stop(SoundType.BGM);
            SoundManager.Instance.Stop(SoundType.Ambience);
        }

        public async UniTask DigerModeRun()
        {
            await jumpScriptManager.DigerMain();
        }

        /// <summary>
        /// The NotTask variants start a mode with Forget, so non-async callers such as UI events
        /// can use them. The caller gets no completion and no exception back.
        /// </summary>
        public void DigerModeRunNotTask()
        {
            jumpScriptManager.DigerMain().Forget();
        }
        
        public void TutorialModeRunNotTask()
        {
            jumpScriptManager.TutorialMain().Forget();
        }
        
        public void ExtraModeRunNotTask()
        {
            jumpScriptManager.ExtraMain().Forget();
        }
        
        public void EndlessModeRunNotTask()
        {
            jumpScriptManager.EndlessMain().Forget();
        }
        
        public async UniTask PlatformerMode()
        {
            await jumpScriptManager.PlatformerMain();
        }
    }
}
