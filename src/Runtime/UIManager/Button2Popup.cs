/*
 * Shows a modal popup with a message and two buttons, fading a canvas group in and out with
 * tweened sequences. Init and Init(data) wire each button to call whatever ButtonData it holds at
 * click time, so data assigned later changes the action without rewiring. OpenUI moves the state
 * from Showing to Idle; CloseUI sets Hiding and finally deactivates the object, and the state
 * stops a second close from starting another hide. Tapping the dim background while Idle runs the
 * second button's action through OnCloseRequest.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using UnityEngine;
using UnityEngine.UI;
using static Sequences;

public struct Button2PopupData
{
    public string Text;
    public ButtonData Button1Data;
    public ButtonData Button2Data;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Button2PopupData(string text, ButtonData button1Data, ButtonData button2Data)
    {
        Text = text;
        Button1Data = button1Data;
        Button2Data = button2Data;
    }
}

public class Button2Popup : ClosableUI, IInitializable, IInitializable<Button2PopupData>
{
    [SerializeField] public CanvasGroup _canvasGroup;
    [SerializeField] public Button _dimImageButton;

    [Space][SerializeField] public GameObject _contentPanel;

    [Space][SerializeField] public Text _text;

    [SerializeField] public AdvButton _button1;
    [SerializeField] public Text _button1Text;

    [SerializeField] public AdvButton _button2;
    [SerializeField] public Text _button2Text;

    public Sequence _sequence;
    public State _state;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Init()
    {
        // The lambda reads _button1.ButtonData when clicked, not now, which is why assigning the
        // default data on the next line still takes effect.
        _button1.OnClickAsync(() => { _button1.ButtonData.OnClick?.Invoke(); return UniTask.CompletedTask; });
        _button2.OnClickAsync(() => { _button2.ButtonData.OnClick?.Invoke(); return UniTask.CompletedTask; });

        // Default for both buttons: an empty label and an action that starts closing the popup.
        _button1.ButtonData = _button2.ButtonData = new ButtonData(DQStr.Empty, () => CloseUI());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Init(Button2PopupData data)
    {
        _text.text = data.Text;

        _button1.ButtonData = data.Button1Data;
        _button2.ButtonData = data.Button2Data;

        _button1.OnClickAsync(() => { _button1.ButtonData.OnClick?.Invoke(); return UniTask.CompletedTask; });
        _button2.OnClickAsync(() => { _button2.ButtonData.OnClick?.Invoke(); return UniTask.CompletedTask; });

        _button1Text.text = data.Button1Data.Text;
        _button2Text.text = data.Button2Data.Text;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override async UniTask OpenUI()
    {
        _contentPanel.SetActive(false);
        _canvasGroup.alpha = 0;

        _state = State.Showing;

        Sequence showing = Tween_Show();

        // The await ends when the show sequence completes, or is cancelled if this object is
        // destroyed first.
        await showing.Play().WithCancellation(cancellationToken: this.GetCancellationTokenOnDestroy());
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override async UniTask CloseUI()
    {
        // Repeat close requests during a hide return at once instead of restarting the fade.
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
        // Invokes the second button's current action directly, so a background tap behaves like
        // pressing that button.
        _button2.ButtonData.OnClick();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    Sequence Tween_Show()
    {
        Sequence sequence = GetManagedSequence()
            .AppendInterval(0.05f)
            .AppendCallback(() =>
            {
                _state = State.Idle;

                _contentPanel.SetActive(true);

                _dimImageButton.onClick.RemoveAllListeners();
                // Listeners are cleared first so reopening the popup does not stack handlers;
                // OnClose clears them again so one tap triggers at most one close request per
                // show.
                _dimImageButton.onClick.AddListener(() => OnClose());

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
            .InsertCallback(0.1f, () =>
            {
                foreach (var t in _contentPanel.transform.Children())
                {
                    Debug.Log(t.gameObject.GetInstanceID());
                }

                Debug.Log("pang");

                _contentPanel.SetActive(false);
            })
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
