/*
 * TalkButtonData describes one choice. TalkSelectionButton displays it by enabling only the Button
 * mapped to its type and writing the text when a Text exists for that type. A click plays a sound
 * and calls OnSelect only when the data's OnClick returns true.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event.Talk
{
    public struct TalkButtonData
    {
        public string Text;
        public Func<bool> OnClick;
        public TalkButtonType Type;

        public TalkButtonData(string text, Func<bool> onClick = default, TalkButtonType type = TalkButtonType.One)
        {
            Text = text;
            // A missing callback becomes one that returns true, so a plain button selects on
            // click.
            OnClick = onClick ?? (() => true);
            Type = type;
        }
    }

    public class TalkSelectionButton : MonoBehaviour, IInitializable<TalkButtonData>
    {
        [SerializeField] public SerializedDictionary<TalkButtonType, Button> _buttons;
        [SerializeField] public SerializedDictionary<TalkButtonType, Text> _texts;
        [SerializeField] public AudioClip _clickSound;

        public Action OnSelect;

        public void Init(TalkButtonData buttonData)
        {
            _buttons.Values.ToList().ForEach(button => button.gameObject.SetActive(false));
            var selected = _buttons[buttonData.Type];
            selected.gameObject.SetActive(true);
            if (_texts.TryGetValue(buttonData.Type, out var text))
                text.text = buttonData.Text;

            // Pooled buttons are reused by ShowSelection, so earlier listeners are dropped here.
            selected.onClick.RemoveAllListeners();
            selected.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlaySE(_clickSound);
                // A default-constructed struct has a null OnClick, which this treats as true.
                if (buttonData.OnClick?.Invoke() ?? true)
                    OnSelect?.Invoke();
            });
        }
    }
}
