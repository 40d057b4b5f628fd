// Stand-in for Utage (uGUI side): message windows, UI manager, novel text and gallery views, as plain state holders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Utage
{
    /// <summary>
    /// Message windows are kept here as plain Unity components and state holders.
    /// AdvUguiManager.Init gathers every AdvUguiMessageWindow under the manager and under the
    /// engine, creating one with Name and Text children when none exist, then wraps each in an
    /// AdvMessageWindow and hands it engine.MessageWindowManager. Init must run before ShowText,
    /// because an empty window name falls back to CurrentMessageWindow, which Init sets. ShowText
    /// picks the named or current window, makes it current and calls SetText, which fills both
    /// labels, activates the window and raises OnTextChange. A click on a window calls Advance on
    /// the manager's engine, and ClearTexts blanks and hides every window.
    /// </summary>
    public class UguiNovelText : Text
    {
        public string Text { get => text; set => text = value; }
        public float renderedWidth => (text ?? "").Length * fontSize * 0.5f;
    }

    [Serializable] public class MessageWindowEvent : UnityEvent<AdvMessageWindow> { }

    public class AdvMessageWindowManager
    {
        public AdvEngine Engine { get; internal set; }
        public UnityEvent OnPageClear = new UnityEvent();
        // raised with the window whose name and text were just set
        public MessageWindowEvent OnTextChange = new MessageWindowEvent();
        public AdvTextField ConfigTextField = new AdvTextField();
    }

    // The logical window behind one AdvUguiMessageWindow.
    public class AdvMessageWindow
    {
        public readonly AdvUguiMessageWindow _window;
        public AdvMessageWindow(AdvUguiMessageWindow window) { _window = window; }
        public string Name => _window.name;
        public AdvTextField TextName { get; } = new AdvTextField();
        public string Text { get; private set; } = "";
        public UguiNovelText CurrentText => _window.text;

        public void CustomConstraint(float x, float y)
        {
            if (_window.RectTransform) _window.RectTransform.anchoredPosition = new Vector2(x, y);
        }

        internal void SetText(string name, string text)
        {
            TextName.Text = name ?? "";
            Text = text ?? "";
            if (_window.nameText) _window.nameText.text = TextName.Text;
            if (_window.text) _window.text.text = Text;
            _window.UpdateCurrent();
            _window._messageWindowManager?.OnTextChange.Invoke(this);
        }
    }

    public class AdvUguiMessageWindow : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] public UguiNovelText text;
        [SerializeField] public UguiNovelText nameText;
        public AdvMessageWindow _currentWindow;
        public AdvMessageWindowManager _messageWindowManager;
        public AdvTextField ConfigTextField = new AdvTextField();
        public RectTransform RectTransform => transform as RectTransform;

        public virtual void OnInit(AdvMessageWindowManager windowManager) => _messageWindowManager = windowManager;
        public virtual void UpdateCurrent() => gameObject.SetActive(true);

        // the scenario's end empties and closes the window (a text opens it again)
        public virtual void Clear()
        {
            if (text) text.text = "";
            if (nameText) nameText.text = "";
            gameObject.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            var engine = _messageWindowManager?.Engine;
            if (engine) engine.Advance();
        }
    }

    public class AdvUguiManager : MonoBehaviour
    {
        [SerializeField] public Text systemText;
        public readonly List<AdvMessageWindow> MessageWindows = new List<AdvMessageWindow>();
        public readonly Dictionary<string, AdvUguiMessageWindow> BubbleMessageWindows = new Dictionary<string, AdvUguiMessageWindow>();
        public AdvEngine Engine { get; private set; }
        public AdvUguiMessageWindow CurrentMessageWindow { get; private set; }

        public Text SystemText
        {
            get
            {
                if (!systemText) systemText = NewChild<Text>("SystemText", transform);
                return systemText;
            }
        }

        internal void Init(AdvEngine engine)
        {
            Engine = engine;
            var found = new List<AdvUguiMessageWindow>(GetComponentsInChildren<AdvUguiMessageWindow>(true));
            foreach (var w in engine.GetComponentsInChildren<AdvUguiMessageWindow>(true)) if (!found.Contains(w)) found.Add(w);
            if (found.Count == 0)
            {
                var w = NewChild<AdvUguiMessageWindow>("MessageWindow", transform);
                w.nameText = NewChild<UguiNovelText>("Name", w.transform);
                w.text = NewChild<UguiNovelText>("Text", w.transform);
                found.Add(w);
            }
            foreach (var w in found)
            {
                var data = new AdvMessageWindow(w);
                MessageWindows.Add(data);
                w._currentWindow = data;
                w.ConfigTextField.Text = w.name;
                w.OnInit(engine.MessageWindowManager);
            }
            CurrentMessageWindow = found[0];
        }

        public AdvMessageWindow GetMessageWindow(string name) => MessageWindows.Find(w => w.Name == name);
        public bool ContainsBubbleMessageWindowAt(string label) => label != null && BubbleMessageWindows.ContainsKey(label);

        internal void ShowText(string windowName, string name, string text)
        {
            var w = string.IsNullOrEmpty(windowName) ? CurrentMessageWindow._currentWindow : GetMessageWindow(windowName);
            if (w == null) { Debug.LogError($"Utage: message window '{windowName}' not found"); return; }
            CurrentMessageWindow = w._window;
            w.SetText(name, text);
        }

        internal void ClearTexts()
        {
            foreach (var w in MessageWindows) if (w._window) w._window.Clear();
        }

        static T NewChild<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }

    public class UguiView : MonoBehaviour { }

    public class UguiCategoryGridPage : MonoBehaviour { }

    public class UtageUguiSceneGalleryItem : MonoBehaviour
    {
        public AdvSceneGallerySettingData Data { get; private set; }
        public Action<UtageUguiSceneGalleryItem> ButtonClickedEvent { get; private set; }

        public virtual void Init(AdvSceneGallerySettingData data, Action<UtageUguiSceneGalleryItem> ButtonClickedEvent, AdvSystemSaveData saveData)
        {
            Data = data;
            this.ButtonClickedEvent = ButtonClickedEvent;
        }
    }
}
