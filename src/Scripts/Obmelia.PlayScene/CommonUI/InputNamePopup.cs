using System;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    public class InputNamePopup : ClosableUI, IInitializable
    {
        [SerializeField] public GameObject _mainPanel;
        [SerializeField] public Text       _titleText;

        [SerializeField, Space]
        public InputField _inputField;

        [SerializeField] public Text _guideText;
        [SerializeField] public Text _announceText;

        [SerializeField, Space]
        public AdvButton _submitButton;

        [SerializeField] public Text _submitButtonText;

        public const int NameLengthLimit = 8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            _inputField.characterLimit = NameLengthLimit;
        }

        // Opens the popup and waits until the player submits a name
        public async UniTask StartProcess()
        {
            bool submitted = false;
            void Submit() => submitted = true;

            Init();
            _submitButton.OnClick.AddListener(Submit);
            _mainPanel.SetActive(true);
            await OpenUI();
            await UniTask.WaitUntil(() => submitted);
            _submitButton.OnClick.RemoveListener(Submit);
            await CloseUI();
            _mainPanel.SetActive(false);
        }

        public async UniTask ApplyLocalizeData()
        {
            await Localize.SetTextAsync(_titleText, LocalizeKeys.INPUT_NAME_TITLE);
            await Localize.SetTextAsync(_guideText, LocalizeKeys.INPUT_NAME_GUIDE);
            await Localize.SetTextAsync(_announceText, LocalizeKeys.INPUT_NAME_ANNOUNCE);
            await Localize.SetTextAsync(_submitButtonText, LocalizeKeys.INPUT_NAME_SUBMIT_BUTTON_TEXT);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask OpenUI()
        {
            await Localize.SetTextAsync(_titleText, LocalizeKeys.INPUT_NAME_TITLE);
            await Localize.SetTextAsync(_guideText, LocalizeKeys.INPUT_NAME_GUIDE);
            await Localize.SetTextAsync(_announceText, LocalizeKeys.INPUT_NAME_ANNOUNCE);
            await Localize.SetTextAsync(_submitButtonText, LocalizeKeys.INPUT_NAME_SUBMIT_BUTTON_TEXT);

            ApplyNameDependenciesStatus();

            void ApplyNameDependenciesStatus()
            {
                bool hasName = !string.IsNullOrWhiteSpace(DataManager.Account.UserName);

                _announceText.gameObject.SetActive(!hasName);

                _submitButton.Interactable = hasName;
                _submitButtonText.color    = hasName ? Color.white : Color.gray;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask CloseUI()
        {
            await UniTask.Delay(TimeSpan.FromSeconds(0.25f));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnValidate()
        {
        #if UNITY_EDITOR
            if (_inputField != null)
                _inputField.characterLimit = NameLengthLimit;
        #endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInputFieldEndEdit()
        {
            string name = _inputField.text;

            bool hasName = !string.IsNullOrWhiteSpace(name);

            // 아무 문자도 없어도 이름 입력하게 하자.
            if(string.IsNullOrWhiteSpace(name))
            {
                name = AdvPersonaLocalizeKeys.NAME;
                _inputField.text = null;
            }

            DataManager.Account.UserName = name;
            AccountLocalSavable.SaveAsync(DataManager.Account).Forget();

            Analytics.SetUserName(name);

            _submitButton.Interactable = hasName;
            _submitButtonText.color    = hasName ? Color.white : Color.gray;
        }
    }
}
