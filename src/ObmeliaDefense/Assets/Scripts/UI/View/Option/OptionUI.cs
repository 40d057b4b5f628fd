/*
 * Edits game options in a window that keeps its own pending selection. OpenUI copies the language,
 * volumes, screen mode and mosaic setting from OptionManager. The arrow buttons, mode buttons,
 * mosaic buttons and sliders change only that selection, but volumes are also played at once as a
 * preview. ApplyOption writes the selection to OptionManager, applies it and saves it. CloseUI
 * resets the previewed volumes to those held by OptionManager. Init runs only once, and both
 * ApplyLocalizeData and OpenUI call it, so either may come first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using Obmelia;

namespace Obmelia
{
    public class OptionUI : ClosableUI, IInitializable, ILocalizable
    {
        [SerializeField]
        public Image _dimImage; // 暗幕
        [SerializeField]
        public Button _dimImageButton; // 暗幕ボタン
        [SerializeField]
        [Space]
        public Text _languageText; // 言語テキスト
        [SerializeField]
        public Text _selectLanguageText; // 選択している言語テキスト
        [SerializeField]
        public Button _prevLanguageButton; // 前の言語に切り替えるボタン
        [SerializeField]
        public Button _nextLanguageButton; // 次の言語に切り替えるボタン
        [SerializeField]
        [Space]
        public Text _screenModeText; // 画面モードテキスト
        [SerializeField]
        public SerializedDictionary<Obmelia.ScreenMode, ScreenModeButton> _screenModeButtons; // 画面モードボタンたち
        [SerializeField]
        [Space]
        public SerializedDictionary<SoundType, Text> _soundTexts; // 音タイプのテキスト
        [SerializeField]
        public SerializedDictionary<SoundType, Slider> _soundVolumeSliders; // 音量のスライダー
        [SerializeField]
        public SerializedDictionary<SoundType, Text> _soundVolumeTexts; // 音量のテキスト
        [SerializeField]
        [Space]
        public Text _mosaicText; // モザイクテキスト
        [SerializeField]
        public SerializedDictionary<bool, MosaicButton> _mosaicButtons; // モザイクを表示するかどうかのボタン
        [SerializeField]
        [Space]
        public AdvButton _applyButton; // 適用ボタン
        [SerializeField]
        public Text _applyText; // 適用テキスト

        /// <summary>
        /// Its keys are the languages the arrow buttons cycle through, and its values are the names
        /// shown for them.
        /// </summary>
        public readonly Dictionary<Language, string> LanguageString = new Dictionary<Language, string>
        {
            { Language.Japanese, "日本語" },
            { Language.USEnglish, "English" }
        }; // 言語文字列
        public Language _selectLanguage; // 選択されている言語
        /// <summary>
        /// Pending volume for each sound type. It is copied from OptionManager on open, so edits
        /// leave OptionManager's values alone until applied.
        /// </summary>
        public Dictionary<SoundType, float> _selectSoundVolumes; // 音量のボリューム

        public readonly Dictionary<SoundType, string> SoundLocalizeKey = new Dictionary<SoundType, string>
        {
            { SoundType.Bgm, UILocalizeKey.SoundTypeBgm },
            { SoundType.Se, UILocalizeKey.SoundTypeSE },
            { SoundType.Voice, UILocalizeKey.SoundTypeVoice }
        }; // 音タイプのローカライズキー
        public Obmelia.ScreenMode _screenMode; // 画面モード
        public bool _showMosaic; // モザイク
        /// <summary>
        /// Set by the first Init, so listeners are added only once.
        /// </summary>
        public bool _isInit;

        // 初期化
        public void Init()
        {
            if (_isInit) return;
            _isInit = true;
            _selectSoundVolumes = new Dictionary<SoundType, float>();
            // Unassigned dictionaries become empty, so the loops here and in other methods can
            // iterate them.
            _screenModeButtons ??= new();
            _soundTexts ??= new();
            _soundVolumeSliders ??= new();
            _soundVolumeTexts ??= new();
            _mosaicButtons ??= new();

            _dimImageButton?.onClick.AddListener(OnCloseRequest);
            _prevLanguageButton?.onClick.AddListener(SelectPrevLanguage);
            _nextLanguageButton?.onClick.AddListener(SelectNextLanguage);
            // Each mode button and mosaic button is bound to its key, which its click will select.
            foreach (var pair in _screenModeButtons) pair.Value.Init(this, pair.Key);
            foreach (var pair in _mosaicButtons) pair.Value.Init(this, pair.Key);
            foreach (var pair in _soundVolumeSliders)
            {
                // The key is copied so that each slider's handler reports its own sound type.
                var soundType = pair.Key;
                pair.Value.onValueChanged.AddListener(volume => ChangeVolume(soundType, volume));
            }
            if (_applyButton != null)
            {
                _applyButton.Interactable = true;
                _applyButton.OnClick.AddListener(ApplyOption);
            }
            // The window starts hidden until OpenUI shows it.
            gameObject.SetActive(false);
        }

        // ローカライズデータを適用
        public async UniTask ApplyLocalizeData()
        {
            Init();
            SetText(_languageText, UILocalizeKey.OptionLanguage);
            SetText(_screenModeText, UILocalizeKey.OptionScreenMode);
            SetText(_mosaicText, UILocalizeKey.OptionMosaic);
            SetText(_applyText, UILocalizeKey.OptionApply);
            // SoundLocalizeKey holds only Bgm, Se and Voice, so a text stored under any other key
            // throws.
            foreach (var pair in _soundTexts) SetText(pair.Value, SoundLocalizeKey[pair.Key]);
            // The button under key true gets the "on" label, and the button under key false gets
            // the "off" label.
            foreach (var pair in _mosaicButtons) SetText(pair.Value._text, pair.Key ? UILocalizeKey.MosaicOn : UILocalizeKey.MosaicOff);
            foreach (var button in _screenModeButtons.Values) await button.ApplyLocalizeData();
        }

        public static void SetText(Text text, string key)
        {
            if (text != null) text.text = LocalizeManager.LocalizeText(key);
        }

        // UIを開く: the current options are the starting selection
        public override async UniTask OpenUI()
        {
            Init();
            _selectLanguage = OptionManager.Language;
            // Values are copied into the pending dictionary instead of sharing OptionManager's
            // dictionary.
            foreach (var pair in OptionManager.SoundVolumes) _selectSoundVolumes[pair.Key] = pair.Value;
            // These setters also refresh the select images of the mode and mosaic buttons.
            SelectedScreenMode = OptionManager.ScreenMode;
            ShowMosaic = OptionManager.ShowMosaic;
            UpdateSelectLanguageText();
            // Sliders are set without notify, so opening the window does not fire ChangeVolume.
            foreach (var soundType in _soundVolumeSliders.Keys) UpdateSoundOptionVolume(soundType);
            gameObject.SetActive(true);
            await UniTask.CompletedTask;
        }

        // UIを閉じる: volumes heard while sliding go back to the applied ones
        public override async UniTask CloseUI()
        {
            // Resets each sound type to its applied volume, undoing any unapplied slider preview.
            foreach (var pair in OptionManager.SoundVolumes) OptionManager.ApplySoundVolume(pair.Key, pair.Value);
            gameObject.SetActive(false);
            await UniTask.CompletedTask;
        }

        public override void OnCloseRequest() => CloseUI().Forget();

        /// <summary>
        /// Opens the window without awaiting it, for use from button events.
        /// </summary>
        public void ShowUI() => OpenUI().Forget();

        // Opens the play scene's option window
        public static void Show() => Obmelia.PlayScene.CommonUIManager.Instance.ShowOptionUI();

        // 選択している言語テキストを更新
        public void UpdateSelectLanguageText()
        {
            if (_selectLanguageText != null)
                _selectLanguageText.text = LanguageString.TryGetValue(_selectLanguage, out var name) ? name : _selectLanguage.ToString();
        }

        // 前の言語を選択
        public void SelectPrevLanguage() => SelectLanguage(-1);

        // 次の言語を選択
        public void SelectNextLanguage() => SelectLanguage(1);

        public void SelectLanguage(int step)
        {
            // With two languages, index 0 and step 1 gives (0+1+2)%2 = 1, and index 0 and step -1
            // gives (0-1+2)%2 = 1. Adding the count keeps the sum from going negative.
            var languages = new List<Language>(LanguageString.Keys);
            int index = languages.IndexOf(_selectLanguage);
            // A language not among the keys moves to the first key with step 1 (-1+1 = 0) and to
            // the last key with step -1 (0-1+Count).
            if (index < 0) index = step > 0 ? -1 : 0;
            _selectLanguage = languages[(index + step + languages.Count) % languages.Count];
            UpdateSelectLanguageText();
        }

        // 音のオプション項目の値を更新
        public void UpdateSoundOptionVolume(SoundType soundType)
        {
            // A missing sound type reads as 0. The text shows a percentage, so a volume of 0.756
            // shows as 76.
            float volume = _selectSoundVolumes.GetValueOrDefault(soundType);
            if (_soundVolumeSliders.TryGetValue(soundType, out var slider)) slider.SetValueWithoutNotify(volume);
            if (_soundVolumeTexts.TryGetValue(soundType, out var text) && text != null) text.text = Mathf.RoundToInt(volume * 100f).ToString();
        }

        // 音量を変更: heard at once, kept when the option is applied
        public void ChangeVolume(SoundType soundType, float volume)
        {
            _selectSoundVolumes[soundType] = volume;
            // The volume is played at once, so a slider change is heard before it is applied.
            OptionManager.ApplySoundVolume(soundType, volume);
            UpdateSoundOptionVolume(soundType);
        }

        // 選択している画面モード
        public Obmelia.ScreenMode SelectedScreenMode
        {
            get
            {
                return _screenMode;
            }
            set
            {
                _screenMode = value;
                UpdateScreenModeButton();
            }
        }

        // 画面モードのボタンを更新する
        public void UpdateScreenModeButton()
        {
            // Only the button whose key equals the selected mode shows its select image.
            foreach (var pair in _screenModeButtons)
                if (pair.Value._selectImage != null) pair.Value._selectImage.gameObject.SetActive(pair.Key == _screenMode);
        }

        // 画面モードを選択
        public void SelectScreenMode(Obmelia.ScreenMode screenMode)
        {
            SelectedScreenMode = screenMode;
        }

        // 選択しているモザイク表示状態
        public bool ShowMosaic
        {
            get
            {
                return _showMosaic;
            }
            set
            {
                _showMosaic = value;
                UpdateShowMosaicButton();
            }
        }

        // モザイクのボタンを更新する
        public void UpdateShowMosaicButton()
        {
            // Only the button whose key equals the selected mosaic state shows its select image.
            foreach (var pair in _mosaicButtons)
                if (pair.Value._selectImage != null) pair.Value._selectImage.gameObject.SetActive(pair.Key == _showMosaic);
        }

        // モザイク表示を選択
        public void SelectShowMosaic(bool showMosaic)
        {
            ShowMosaic = showMosaic;
        }

        // オプションを適用: the selection becomes the options, is applied everywhere and saved
        public async void ApplyOption()
        {
            // All options are set before OptionManager.ApplyOption and the save run, so both use
            // the new values. The camera rect and the scenario's mosaic parameter are updated
            // afterwards.
            OptionManager.Language = _selectLanguage;
            foreach (var pair in _selectSoundVolumes) OptionManager.ChangeSoundVolume(pair.Key, pair.Value);
            OptionManager.SetScreenMode(_screenMode);
            OptionManager.SetMosaic(_showMosaic);
            OptionManager.ApplyOption();
            OptionManager.SaveOptionSetting();
            if (ResolutionManager.Instance != null) ResolutionManager.Instance.ApplyCameraRect();
            // The mosaic parameter is sent to the scenario only when a scenario engine exists.
            if (ScenarioManager.Instance != null && ScenarioManager.Instance.Engine != null)
                ScenarioManager.Instance.SetParameter(ScenarioParamter.ShowMosaic, _showMosaic);
            await UniTask.CompletedTask;
        }
    }
}
