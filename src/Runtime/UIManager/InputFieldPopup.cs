/*
 * Shows a modal popup with a message, an optional announce line, a text input and one button,
 * fading it in and out with tweened sequences. The button's action receives the InputField so the
 * caller reads the typed text itself, and the action is looked up from ButtonData at click time.
 * OpenUI moves from Showing to Idle; CloseUI sets Hiding and ends by deactivating the object, with
 * the state check ignoring repeat closes. A tap on the dim background runs the same button action.
 */
using System;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using UnityEngine;
using UnityEngine.UI;
using static Sequences;

/// <summary>
/// Button description whose action takes the popup's InputField; unlike AdvButtonData, a null
/// action stays null and is skipped when clicked.
/// </summary>
public struct InputFieldButtonData
{
    public string Text;
    public Action<InputField> OnClick;
    public bool Interactable;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public InputFieldButtonData(string text, Action<InputField> onClick = null, bool interactable = true)
    {
        Text = text;
        OnClick = onClick;
        Interactable = interactable;
    }
}

public struct InputFieldPopupData
{
    public string Text;
    public string AnnounceText;
    public InputFieldButtonData ButtonData;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public InputFieldPopupData(string text, InputFieldButtonData buttonData)
    {
        Text = text;
        // This constructor leaves AnnounceText null, which Init(data) writes straight into the
        // announce label.
        AnnounceText = null;
        ButtonData = buttonData;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public InputFieldPopupData(string text, string announceText, InputFieldButtonData buttonData)
    {
        Text = text;
        AnnounceText = announceText;
        ButtonData = buttonData;
    }
}

public class InputFieldPopup : ClosableUI, IInitializable, IInitializable<InputFieldPopupData>
{
    [SerializeField] public CanvasGroup _canvasGroup;
    [SerializeField] public Button _dimImageButton;

    [Space][SerializeField] public GameObject _contentPanel;

    [Space][SerializeField] public Text _text;
    [SerializeField] public InputField InputField;

    [SerializeField] public Text _announceText;

    [SerializeField] public AdvButton _button;
    [SerializeField] public Text _buttonText;

    public Sequence  _sequence;
    public State _state;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Init()
    {
        _button.OnClickAsync(_ =>
        {
            _button.ButtonData.OnClick?.Invoke(InputField);
            return UniTask.CompletedTask;
        });

        // The default action is null, so clicks do nothing until Init(data) supplies real data.
        _button.ButtonData = new InputFieldButtonData(DQStr.Empty);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Init(InputFieldPopupData data)
    {
        _text.text = data.Text;
        _buttonText.text = data.ButtonData.Text;

        _announceText.text = data.AnnounceText;

        _button.ButtonData = data.ButtonData;

        _button.OnClickAsync(_ =>
        {
            _button.ButtonData.OnClick?.Invoke(InputField);
            return UniTask.CompletedTask;
        });

        // Clears any text left from a previous opening so the caller reads only new input.
        InputField.text = string.Empty;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override async UniTask OpenUI()
    {
        _contentPanel.SetActive(false);
        _canvasGroup.alpha = 0;

        _state = State.Showing;

        Sequence showing = Tween_Show();

        await showing.Play().WithCancellation(cancellationToken: this.GetCancellationTokenOnDestroy());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override async UniTask CloseUI()
    {
        if (_state is State.Hiding)
            return;

        _state = State.Hiding;

        _sequence?.Kill();
        Sequence hiding = Tween_Hide();

        await hiding.Play().WithCancellation(cancellationToken: this.GetCancellationTokenOnDestroy());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override void OnCloseRequest()
    {
        // Passes the input field to the button's action, so dismissing via the background is
        // handled the same way as pressing the button.
        _button.ButtonData.OnClick?.Invoke(InputField);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    Sequence Tween_Show()
    {
        // Focuses the input field immediately, before the 0.05s delay and the fade begin.
        InputField.ActivateInputField();

        var sequence = GetManagedSequence()
            .AppendInterval(0.05f)
            .AppendCallback(() =>
            {
                _state = State.Idle;

                _contentPanel.SetActive(true);

                _dimImageButton.onClick.RemoveAllListeners();
                // Clearing before adding keeps one listener per show; OnClose removes it after the
                // first tap.
                _dimImageButton.onClick.AddListener(OnClose);

                void OnClose()
                {
                    OnCloseRequest();

                    _dimImageButton.onClick.RemoveAllListeners();
                }
            })
            .Append(_canvasGroup.DOFade(1, 0.3f));

        return sequence;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    Sequence Tween_Hide()
    {
        var sequence = GetManagedSequence()
            .AppendCallback(() => _dimImageButton.interactable = false)
            .Append(_canvasGroup.DOFade(0, 0.3f))
            .AppendCallback(() => _contentPanel.SetActive(false))
            .AppendCallback(() => { _dimImageButton.interactable = true; gameObject.SetActive(false); });

        return sequence;
    }

    #region Model

    public enum State
    {
        Showing,
        Idle,
        Hiding,
    }

    #endregion
}
