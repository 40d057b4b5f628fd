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

        public readonly Dictionary<Language, string> LanguageString = new Dictionary<Language, string>
        {
            { Language.Japanese, "日本語" },
            { Language.USEnglish, "English" }
        }; // 言語文字列
        public Language _selectLanguage; // 選択されている言語
        public Dictionary<SoundType, float> _selectSoundVolumes; // 音量のボリューム

        public readonly Dictionary<SoundType, string> SoundLocalizeKey = new Dictionary<SoundType, string>
        {
            { SoundType.Bgm, UILocalizeKey.SoundTypeBgm },
            { SoundType.Se, UILocalizeKey.SoundTypeSE },
            { SoundType.Voice, UILocalizeKey.SoundTypeVoice }
        }; // 音タイプのローカライズキー
        public Obmelia.ScreenMode _screenMode; // 画面モード
        public bool _showMosaic; // モザイク

        // 初期化
        public void Init()
        {
        }

        // ローカライズデータを適用
        public async UniTask ApplyLocalizeData()
        {
        }

        // UIを開く
        public override async UniTask OpenUI()
        {
        }

        // 選択している言語テキストを更新
        public void UpdateSelectLanguageText()
        {
        }

        // 前の言語を選択
        public void SelectPrevLanguage()
        {
        }

        // 次の言語を選択
        public void SelectNextLanguage()
        {
        }

        // 音のオプション項目の値を更新
        public void UpdateSoundOptionVolume(SoundType soundType)
        {
        }

        // 音量を変更
        public void ChangeVolume(SoundType soundType, float volume)
        {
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
            }
        }

        // 画面モードのボタンを更新する
        public void UpdateScreenModeButton()
        {
        }

        // 画面モードを選択
        public void SelectScreenMode(Obmelia.ScreenMode screenMode)
        {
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
            }
        }

        // モザイクのボタンを更新する
        public void UpdateShowMosaicButton()
        {
        }

        // モザイク表示を選択
        public void SelectShowMosaic(bool showMosaic)
        {
        }

        // オプションを適用
        public async void ApplyOption()
        {
        }
    }
}
