/*
 * Shows a one-button message popup. Init(data) sets the text and routes dim-background clicks to a
 * close request. It routes button clicks to the optional callback followed by closing, then starts
 * opening. OpenUI and CloseUI play DOTween fade-and-slide sequences stored in _sequence, and
 * _state stops a repeated open or close. Starting one while the other animates kills the older
 * sequence.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Logger = Util.Logger;
using UnityEngine.UI;
using UnityEngine;

public struct ButtonData
{
    public string Text;
    public Action OnClick;
    public bool Interactable;

    public ButtonData(string text, Action onClick = null, bool interactable = true)
    {
        Text = text;
        OnClick = onClick;
        Interactable = interactable;
    }
}

public struct Button1PopupData
{
    public string Text;
    public ButtonData ButtonData;

    public Button1PopupData(string text, ButtonData buttonData)
    {
        Text = text;
        ButtonData = buttonData;
    }
}

public class Button1Popup : ClosableUI, IInitializable, IInitializable<Button1PopupData>
{
    [SerializeField] public CanvasGroup _canvasGroup;
    [SerializeField] public Button _dimImageButton;
    [Space]
    [SerializeField] public GameObject _contentPanel;
    [Space]
    [SerializeField] public Text _text;
    [SerializeField] public AdvButton _button;
    [SerializeField] public Text _buttonText;
    public Sequence _sequence;
    /// <summary>
    /// Idle means at rest, whether shown or hidden.
    /// </summary>
    public State _state = State.Idle;

    public enum State
    {
        Showing,
        Idle,
        Hiding
    }

    public void Init()
    {
        _dimImageButton.interactable = false;
    }

    public void Init(Button1PopupData data)
    {
        _dimImageButton.onClick.AddListener(() => OnCloseRequest());

        _button.Interactable = data.ButtonData.Interactable;

        _text.text = data.Text;
        // With no callback the button only closes the popup.
        if (data.ButtonData.OnClick is null)
        {
            _button.OnClick.AddListener(() =>
            {
                CloseUI();
            });
        }
        else
        {
            _button.OnClick.AddListener(() =>
            {
                data.ButtonData.OnClick();
                CloseUI();
            });
        }
        _buttonText.text = data.ButtonData.Text;

        // Not awaited, so Init returns while the show animation is still running.
        OpenUI();
    }

    public override async UniTask OpenUI()
    {
        if (_state == State.Showing)
            return;
        SetUIEnable(true);
        // Killing the hide sequence lets the pending CloseUI finish its wait; seeing a newer
        // sequence, it returns without hiding.
        if (_state is State.Hiding) _sequence?.Kill();
        _state = State.Showing;
        await Show1PopupAnimation().AsyncWaitForCompletion();
        _state = State.Idle;
    }

    public override async UniTask CloseUI()
    {
        if (_state == State.Hiding)
            return;
        if (_state is State.Showing) _sequence?.Kill();
        _state = State.Hiding;
        var hideSequence = Hide1PopupAnimation();
        await hideSequence.AsyncWaitForCompletion();
        // A newer sequence means OpenUI took over during the hide, so the popup stays enabled.
        if (_sequence != hideSequence) return;
        SetUIEnable(false);
        _state = State.Idle;
    }

    public override void OnCloseRequest()
    {
        // Requests during an animation are ignored, so dim clicks cannot interrupt opening or
        // closing.
        if (_state is State.Idle)
            CloseUI();
    }

    public Sequence Show1PopupAnimation()
    {
        // Both tweens are joined and run together, so the sequence lasts 0.4 s: a 0.3 s fade in
        // and a slide to local y 0.
        _sequence = DOTween.Sequence()
            .Join(_canvasGroup.DOFade(1f, 0.3f).SetEase(Ease.InCirc))
            .Join(_contentPanel.transform.DOLocalMoveY(0f, 0.4f).SetEase(Ease.InOutBack));
        return _sequence;
    }
    public void SetInactiveDuringSequence()
    {
        _dimImageButton.interactable = false;
    }

    public Sequence Hide1PopupAnimation()
    {
        // Mirrors the show animation: a fade out over 0.3 s while the content slides to local y
        // -200 over 0.4 s.
        _sequence = DOTween.Sequence()
            .Join(_canvasGroup.DOFade(0f, 0.3f).SetEase(Ease.OutCubic))
            .Join(_contentPanel.transform.DOLocalMoveY(-200f, 0.4f).SetEase(Ease.InCirc));

        return _sequence;
    }
    // Shows or hides the popup and lets it take clicks
    public void SetUIEnable(bool isEnable)
    {
        gameObject.SetActive(isEnable);
        _canvasGroup.blocksRaycasts = isEnable;
    }

    public void SetActiveAfterSequence()
    {
        _dimImageButton.interactable = true;
    }
}
