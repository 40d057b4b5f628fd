/*
 * Handles a mosaic on or off button in the option window. Init binds it to the OptionUI and to a
 * fixed true or false, and a click selects that value. The hover image follows the highlight
 * state, while OptionUI controls the select image.
 */
using UnityEngine;
using UnityEngine.UI;
using Utage;
using Obmelia;

namespace Obmelia
{
    public class MosaicButton : AdvButton, IInitializable<OptionUI, bool>
    {
        [SerializeField]
        public Image _hoverImage; // ホバーしたときに表示する画像
        [SerializeField]
        public Image _selectImage; // 選択されているときに表示する画像
        [SerializeField]
        public Text _text; // テキスト

        public OptionUI _optionUI;
        public bool _showMosaic;

        // 初期化
        public void Init(OptionUI optionUI, bool showMosaic)
        {
            _optionUI = optionUI;
            _showMosaic = showMosaic;
            Interactable = true;
            // The lambda reads the fields at click time, so it uses the values from the latest
            // Init.
            OnClick.AddListener(() => _optionUI.SelectShowMosaic(_showMosaic));
        }

        // ハイライトを設定する
        public override void SetHighlightState(bool isHighlight)
        {
            base.SetHighlightState(isHighlight);
            if (_hoverImage != null) _hoverImage.gameObject.SetActive(isHighlight);
        }
    }
}
