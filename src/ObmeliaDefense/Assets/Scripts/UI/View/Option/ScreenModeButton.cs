/*
 * Handles a screen mode button in the option window. Init binds it to the OptionUI and to one
 * mode, and a click selects that mode. Its label comes from the mode's localize key, and its hover
 * image follows the highlight state. OptionUI shows the select image on the button whose mode is
 * chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utage;
using Cysharp.Threading.Tasks;
using Obmelia;

namespace Obmelia
{
    public class ScreenModeButton : AdvButton, IInitializable<OptionUI, ScreenMode>, ILocalizable
    {
        [SerializeField]
        public Image _hoverImage; // ホバーしたときに表示する画像
        [SerializeField]
        public Image _selectImage; // 選択されているときに表示する画像
        [SerializeField]
        public Text _text; // テキスト

        public ScreenMode _screenMode;
        public OptionUI _optionUI;

        /// <summary>
        /// Only Window and FullScreen have keys, so ApplyLocalizeData throws for a button bound to
        /// any other mode.
        /// </summary>
        public static readonly Dictionary<ScreenMode, string> ScreenModeLocalizeKey = new Dictionary<ScreenMode, string>
        {
            { ScreenMode.Window, UILocalizeKey.ScreenModeWindow },
            { ScreenMode.FullScreen, UILocalizeKey.ScreenModeFullscreeen }
        }; // 画面モードのテキスト

        // 初期化
        public void Init(OptionUI optionUI, ScreenMode screenMode)
        {
            _optionUI = optionUI;
            _screenMode = screenMode;
            Interactable = true;
            OnClick.AddListener(() => _optionUI.SelectScreenMode(_screenMode));
        }

        // ローカライズデータを適用
        public async UniTask ApplyLocalizeData()
        {
            // SetText does nothing when the text is not assigned.
            OptionUI.SetText(_text, ScreenModeLocalizeKey[_screenMode]);
            await UniTask.CompletedTask;
        }

        // ハイライトを設定する
        public override void SetHighlightState(bool isHighlight)
        {
            // The base highlight runs first, then the hover image is shown or hidden to match it.
            base.SetHighlightState(isHighlight);
            if (_hoverImage != null) _hoverImage.gameObject.SetActive(isHighlight);
        }
    }
}
