/*
 * Shows a popup with optional text and a variable list of buttons built from data, one instance
 * per entry. Each button runs its own action and then starts closing the popup; after the hide
 * finishes, every created button is handed to ObjectPool.Destroy and the list is cleared. The show
 * fade runs before the content panel appears, and the state blocks repeated closes. A background
 * tap triggers any button whose label contains a fixed text.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using UnityEngine;
using UnityEngine.UI;
using static Sequences;

public struct SelectionPopupData
{
    public string Text;
    public List<ButtonData> ButtonDatas;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public SelectionPopupData(List<ButtonData> buttonDatas)
    {
        Text = null;
        ButtonDatas = buttonDatas;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public SelectionPopupData(string text, List<ButtonData> buttonDatas)
    {
        Text = text;
        ButtonDatas = buttonDatas;
    }
}

public class SelectionPopup : ClosableUI, IInitializable, IInitializable<SelectionPopupData>
{
    [SerializeField] public CanvasGroup _canvasGroup;
    [SerializeField] public Button _dimImageButton;

    [Space][SerializeField] public GameObject _contentPanel;

    [Space][SerializeField] public Text _text;

    [SerializeField] public Transform _buttonParent;
    [SerializeField] public Transform _buttonPoolParent;
    [SerializeField] public GeneralAdvButton _buttonPrefab;

    public readonly ObjectPool<GeneralAdvButton> ButtonPool;
    /// <summary>
    /// Buttons created by Init(data), kept so CloseUI can dispose of them; Init(data) appends to
    /// this list without clearing it.
    /// </summary>
    public readonly List<GeneralAdvButton> ActiveButtons = new List<GeneralAdvButton>();

    public Sequence _sequence;
    public State _state;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Init()
    {
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Init(SelectionPopupData data)
    {
        _text.text = data.Text;

        foreach (var getData in data.ButtonDatas)
        {
            // A new instance is created for every entry on every Init(data) call; with three
            // entries, three buttons are added under _buttonParent.
            var button = GameObject.Instantiate(_buttonPrefab, _buttonParent);

            ActiveButtons.Add(button);

            button.ButtonData = getData;

            button.OnClickAsync((button) =>
            {
                button.ButtonData.OnClick?.Invoke();
                // Forget starts the close without awaiting it, since the click handler returns a
                // completed task immediately.
                CloseUI().Forget();

                return UniTask.CompletedTask;
            });
        }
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

        // Runs only after the hide tween completes, so the buttons stay visible through the 0.2s
        // fade.
        foreach (var button in ActiveButtons)
            ObjectPool.Destroy(button);

        ActiveButtons.Clear();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override void OnCloseRequest()
    {
        // Every button whose label contains this literal has its action run and a close started;
        // with two matches the second CloseUI returns at once because the state is already Hiding,
        // and with none the tap does nothing.
        foreach (GeneralAdvButton button in ActiveButtons)
            if (button.ButtonData.Text.Contains("취소"))
            {
                button.ButtonData.OnClick?.Invoke();
                CloseUI().Forget();
            }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    Sequence Tween_Show()
    {
        Sequence sequence = GetManagedSequence()
            .Append(_canvasGroup.DOFade(1, 0.3f))
            .AppendCallback(() =>
            {
                _state = State.Idle;

                _dimImageButton.onClick.RemoveAllListeners();
                _dimImageButton.onClick.AddListener(OnClose);

                void OnClose()
                {
                    OnCloseRequest();

                    _dimImageButton.onClick.RemoveAllListeners();
                }

                _contentPanel.SetActive(true);
            });

        return sequence;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    Sequence Tween_Hide()
    {
        var sequence = GetManagedSequence()
            .AppendCallback(() => _dimImageButton.interactable = false)
            .Append(_canvasGroup.DOFade(0, 0.2f))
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
