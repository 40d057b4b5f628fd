using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    // The talk both dialogue windows (DialogueUI, HeroineDialogueUI) run, on the window's object: the lines one by one;
    // a click or the Confirm key ends the line's fade, the next one goes on; the awaiting caller resumes at the end
    public class DialogueFlow : MonoBehaviour, IPointerClickHandler
    {
        public interface IWindow
        {
            DialogueState State { get; }
            UniTask OpenUI();
            UniTask CloseUI();
            void SetUI(DialogueData data);
            bool SkipSequence();
            void ApplyText();
            void EndDialogue();
        }

        public IWindow _window;
        public bool IsTalking;
        public bool NextRequested;

        public static DialogueFlow On<T>(T window) where T : Component, IWindow
        {
            var flow = window.GetComponent<DialogueFlow>();
            if (flow == null) (flow = window.gameObject.AddComponent<DialogueFlow>())._window = window;
            return flow;
        }

        public async UniTask Run(List<DialogueData> datas, bool autoClose)
        {
            IsTalking = true;
            await _window.OpenUI();
            foreach (var data in datas)
            {
                if (!IsTalking) return;
                _window.SetUI(data);
                NextRequested = false;
                await UniTask.WaitUntil(() => !IsTalking || (NextRequested && _window.State == DialogueState.End));
            }
            if (autoClose) _window.EndDialogue();
        }

        public void End(Sequence sequence, List<DialogueData> datas)
        {
            IsTalking = false;
            sequence?.Kill();
            datas?.Clear();
            _window.CloseUI().Forget();
        }

        // The shown line again, in the current language
        public UniTask Localize(string startText)
        {
            if (startText != null) _window.ApplyText();
            return UniTask.CompletedTask;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_window.SkipSequence()) NextRequested = true;
        }

        public void Update()
        {
            if (IsTalking && InputController.IsButtonDown(InputButtonID.Confirm)) OnPointerClick(null);
        }
    }
}
