// Stand-in for UnityEngine.UI (selectables: Button, Toggle, Slider, Scrollbar, ScrollRect, InputField, Dropdown): headless, driven by EventSystems.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        Graphic _target;
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get => _target != null ? _target : _target = GetComponent<Graphic>(); set => _target = value; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        protected bool isPointerInside { get; private set; }
        protected bool isPointerDown { get; private set; }
        protected bool hasSelection { get; private set; }

        // interactable, and no parent CanvasGroup forbids interaction
        public virtual bool IsInteractable() => interactable && PointerInput.GroupsAllow(gameObject, true);

        public virtual void Select()
        {
            var es = EventSystem.current;
            // EventSystem.current is used without a null check, so this throws when there is no
            // event system, whereas Unity's Select returns quietly.
            if (!es.alreadySelecting) es.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable()) eventData.eventSystem.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false; }
        public virtual void OnPointerEnter(PointerEventData eventData) => isPointerInside = true;
        public virtual void OnPointerExit(PointerEventData eventData) => isPointerInside = false;
        public virtual void OnSelect(BaseEventData eventData) => hasSelection = true;
        public virtual void OnDeselect(BaseEventData eventData) => hasSelection = false;
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        void Press() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        ToggleGroup _group;
        bool _isOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public Graphic graphic { get; set; }

        public ToggleGroup group
        {
            get => _group;
            set { _group = value; if (_isOn && value != null && IsActive()) value.NotifyToggleOn(this); }
        }

        public bool isOn { get => _isOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify)
        {
            if (_isOn == value) return;
            // a group that disallows switching off keeps its last toggle on
            if (!value && _group != null && _group.isActiveAndEnabled && IsActive() && !_group.allowSwitchOff && !_group.ActiveToggles().Any(t => t != this)) return;
            _isOn = value;
            // The check graphic is switched on or off outright, while Unity cross-fades its alpha
            // to 1 or 0.
            if (graphic != null) graphic.enabled = value;
            if (value && _group != null && _group.isActiveAndEnabled && IsActive()) _group.NotifyToggleOn(this, notify);
            if (notify) onValueChanged.Invoke(value);
        }

        void InternalToggle() { if (IsActive() && IsInteractable()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }

    // Members are the active toggles whose group is this one
    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }
        List<Toggle> Members() => FindObjectsOfType<Toggle>().Where(t => t.group == this && t.IsActive()).ToList();
        public IEnumerable<Toggle> ActiveToggles() => Members().Where(t => t.isOn);
        public bool AnyTogglesOn() => ActiveToggles().Any();
        public Toggle GetFirstActiveToggle() => ActiveToggles().FirstOrDefault();

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var t in Members())
                if (t != toggle) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
        }

        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in Members()) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
            allowSwitchOff = old;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float _min, _max = 1f, _value;
        bool _whole;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>
        /// fillRect and handleRect are only stored, and no value change moves or resizes them as
        /// Unity's slider does.
        /// </summary>
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }
        public float minValue { get => _min; set { _min = value; Set(_value, true); } }
        public float maxValue { get => _max; set { _max = value; Set(_value, true); } }
        public bool wholeNumbers { get => _whole; set { _whole = value; Set(_value, true); } }
        public float value { get => _value; set => Set(value, true); }
        public float normalizedValue { get => Mathf.Approximately(_min, _max) ? 0f : Mathf.InverseLerp(_min, _max, _value); set => Set(Mathf.Lerp(_min, _max, value), true); }
        public void SetValueWithoutNotify(float input) => Set(input, false);

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, _min, _max);
            if (_whole) v = Mathf.Round(v);
            if (_value == v) return;
            _value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        float _value;
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public RectTransform handleRect { get; set; }
        public float size { get; set; } = 0.2f;
        public int numberOfSteps { get; set; }
        public float value { get => _value; set => Set(value, true); }
        public void SetValueWithoutNotify(float input) => Set(input, false);

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp01(input);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (_value == v) return;
            _value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        Vector2 _pos = new Vector2(0f, 1f);
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public float horizontalNormalizedPosition { get => _pos.x; set => normalizedPosition = new Vector2(value, _pos.y); }
        public float verticalNormalizedPosition { get => _pos.y; set => normalizedPosition = new Vector2(_pos.x, value); }
        public void StopMovement() => velocity = Vector2.zero;

        /// <summary>
        /// Unity works this pair out from the content and viewport bounds and moves the content
        /// when it is set. Here it is only a stored pair, clamped to 0..1 and starting at (0, 1),
        /// and the content never moves. The setter also fires onValueChanged at once, where Unity
        /// reports the change from its late update.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get => _pos;
            set
            {
                var v = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
                if (v.x == _pos.x && v.y == _pos.y) return;
                _pos = v;
                if (horizontalScrollbar != null) horizontalScrollbar.SetValueWithoutNotify(v.x);
                if (verticalScrollbar != null) verticalScrollbar.SetValueWithoutNotify(v.y);
                onValueChanged.Invoke(v);
            }
        }
    }

    // Shared by InputField and TMP_InputField: text with characterLimit, focus, onValueChanged/onSubmit/onEndEdit
    public abstract class InputFieldBase : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        string _text = "";
        bool _editing;
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public int characterLimit { get; set; }
        public bool readOnly { get; set; }
        public bool isFocused => _editing;
        public string text { get => _text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string input) => SetText(input, false);
        protected abstract void ShowText(string shown);

        void SetText(string input, bool notify)
        {
            input ??= "";
            if (characterLimit > 0 && input.Length > characterLimit) input = input.Substring(0, characterLimit);
            if (input == _text) return;
            _text = input;
            ShowText(input);
            if (notify) onValueChanged.Invoke(input);
        }

        /// <summary>
        /// Focus is taken at once here, while in Unity ActivateInputField only takes effect on the
        /// next update.
        /// </summary>
        public void ActivateInputField() { if (IsActive() && IsInteractable()) _editing = true; }
        public void DeactivateInputField() { if (!_editing) return; _editing = false; onEndEdit.Invoke(_text); }
        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }

        // Host side: the player types `input` into the field and presses Enter (onSubmit, then onEndEdit)
        public bool SetTextAndSubmit(string input)
        {
            if (!IsActive() || !IsInteractable() || readOnly) return false;
            ActivateInputField();
            text = input;
            onSubmit.Invoke(_text);
            DeactivateInputField();
            return true;
        }
    }

    public class InputField : InputFieldBase
    {
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }

        protected override void ShowText(string shown)
        {
            if (textComponent != null) textComponent.text = shown;
            if (placeholder != null) placeholder.enabled = shown.Length == 0;
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }
        int _value;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public Text captionText { get; set; }
        public int value { get => _value; set => Set(value, true); }
        public void SetValueWithoutNotify(int input) => Set(input, false);

        void Set(int input, bool notify)
        {
            int v = options.Count == 0 ? 0 : Mathf.Clamp(input, 0, options.Count - 1);
            if (v == _value) return;
            _value = v;
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(v);
        }

        protected virtual void ShowCaption(string caption) { if (captionText != null) captionText.text = caption; }
        public void RefreshShownValue() => ShowCaption(_value < options.Count ? options[_value].text : "");
        public void AddOptions(List<string> texts) { options.AddRange(texts.Select(t => new OptionData(t))); RefreshShownValue(); }
        public void AddOptions(List<OptionData> data) { options.AddRange(data); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); _value = 0; RefreshShownValue(); }
    }
}
