/*
 * Provides a pointer-driven button that tracks interactable, highlighted and pressed state and
 * raises UnityEvents as these change. A left click on an interactable button invokes OnClick, then
 * starts the async handler without awaiting it. GeneralAdvButton forwards every override to the
 * base. PrototypeAdvButton mirrors highlight and press into Animator bools and selects its Button
 * whenever interactability is set. AdvButtonBinding gives ButtonData and InputFieldButtonData one
 * shape, with a click that may take an InputField.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class AdvButton : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public bool _interactable;
    public bool _isHighlight;
    public bool _isPointerDown;

    /// <summary>
    /// Every set fires OnInteractable or OnNotInteractable, even if the value is unchanged;
    /// disabling also clears the highlight so the button does not stay hovered.
    /// </summary>
    public virtual bool Interactable
    {
        get => _interactable;
        set
        {
            _interactable = value;
            if (value)
            {
                OnInteractable.Invoke();
            }
            else
            {
                OnNotInteractable.Invoke();
                SetHighlightState(false);
            }
        }
    }

    /// <summary>
    /// Fires OnHover or OnLeave on every call, not only on a change, so leaving an unhighlighted
    /// button still raises OnLeave.
    /// </summary>
    public virtual void SetHighlightState(bool isHighlight)
    {
        if (isHighlight)
        {
            OnHover.Invoke();
        }
        else
        {
            OnLeave.Invoke();
        }

        _isHighlight = isHighlight;
    }

    public virtual void SetPointerDownState(bool isPointerDown)
    {
        _isPointerDown = isPointerDown;
    }

    public UnityEvent OnClick = new(), OnHover = new(), OnLeave = new(), OnInteractable = new(), OnNotInteractable = new();
    public virtual void OnPointerClick(PointerEventData eventData) { if (Interactable && eventData.button == PointerEventData.InputButton.Left) { OnClick.Invoke(); _onClickAsync?.Invoke(this).Forget(); } }

    #region Button data and async click
    public AdvButtonBinding ButtonData;
    public Func<AdvButton, UniTask> _onClickAsync;

    public UnityEvent OnClickEvent => OnClick;
    public UnityEvent onClick => OnClick;

    // Readies the button for a new binding: clickable, not highlighted, no listeners
    public void Init()
    {
        // Only OnClick listeners are removed; OnHover, OnLeave and the interactable events keep
        // theirs.
        OnClick.RemoveAllListeners();
        _onClickAsync = null;
        Interactable = true;
        SetHighlightState(false);
    }
    public Button Button => GetComponent<Button>();

    public bool interactable
    {
        get => Interactable;
        set => Interactable = value;
    }

    // Sets the async click handler (replaces the previous one)
    public void OnClickAsync(Func<UniTask> onClick) => _onClickAsync = _ => onClick();
    /// <summary>
    /// The handler receives this button, as passed in OnPointerClick.
    /// </summary>
    public void OnClickAsync(Func<AdvButton, UniTask> onClick) => _onClickAsync = onClick;
    #endregion
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        // Hover highlights only while the button is interactable; otherwise it fires OnLeave.
        SetHighlightState(true && Interactable);
    }
    public virtual void OnPointerExit(PointerEventData eventData)
    {
        SetHighlightState(false);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        SetPointerDownState(Interactable && eventData.button == PointerEventData.InputButton.Left);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        SetPointerDownState(false);
    }

    /// <summary>
    /// The highlight flag is cleared directly, so OnLeave is not raised when the object is
    /// disabled.
    /// </summary>
    public virtual void OnDisable()
    {
        SetPointerDownState(false);
        _isHighlight = false;
    }
}

public class GeneralAdvButton : AdvButton
{
    public Text Text;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
    }
    public override void OnDisable()
    {
        base.OnDisable();
    }
}

public class PrototypeAdvButton : AdvButton
{
    [SerializeField] public Animator _animator;

    /// <summary>
    /// Base logic runs first, including the highlight reset through the overridden
    /// SetHighlightState. The Button is then selected on every set, whether enabling or disabling.
    /// </summary>
    public override bool Interactable
    {
        get => _interactable;
        set
        {
            base.Interactable = value;
            var button = GetComponent<Button>();
            if (button != null)
                button.Select();
        }
    }

    public override void SetHighlightState(bool isHighlight)
    {
        base.SetHighlightState(isHighlight);
        _animator.SetBool("highlight", isHighlight);
    }

    public override void SetPointerDownState(bool isPointerDown)
    {
        base.SetPointerDownState(isPointerDown);
        _animator.SetBool("pressed", isPointerDown);
    }
}

public delegate void AdvButtonClick(InputField inputField = null);

// What an AdvButton shows and does; built from ButtonData (plain click) or InputFieldButtonData (click with the popup's input field)
public struct AdvButtonBinding
{
    public string Text;
    public AdvButtonClick OnClick;
    public bool Interactable;

    public static implicit operator AdvButtonBinding(ButtonData data)
        => new AdvButtonBinding { Text = data.Text, OnClick = data.OnClick == null ? null : _ => data.OnClick(), Interactable = data.Interactable };

    public static implicit operator AdvButtonBinding(InputFieldButtonData data)
        => new AdvButtonBinding { Text = data.Text, OnClick = data.OnClick == null ? null : field => data.OnClick(field), Interactable = data.Interactable };
}
