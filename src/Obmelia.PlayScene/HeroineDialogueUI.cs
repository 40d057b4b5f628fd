/*
 * Displays heroine dialogue one line at a time. Each line's key is resolved through TableManager's
 * "Dialogue" table, while a DOTween sequence fades the canvas group to full opacity over one
 * second. State moves to Play during the fade and to End when it completes, and only End shows the
 * next icon. Init copies a list, shows its first entry and keeps the rest queued. Next either
 * shows the following entry or, when the queue is empty, closes the window, pops it from UIManager
 * and erases the heroine through PlayManager.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Utage;

namespace Obmelia.PlayScene
{
    public class HeroineDialogueUI : ClosableUI, IInitializable, 
        IInitializable<DialogueData>, IInitializable<List<DialogueData>>, DialogueFlow.IWindow
    {
        [SerializeField] public GameObject _mainPanel;

        [SerializeField] public CanvasGroup _canvasGroup;

        [Space]
        [SerializeField] public UguiNovelText _text;

        [SerializeField] public float _speed;

        [Space]
        [SerializeField] public GameObject _nextIcon;

        public Sequence _sequence;
        
        public DialogueState _state; public DialogueState State
        {
            get { return _state; }
            set
            {
                _state = value;

                _nextIcon.SetActive(value == DialogueState.End);
            }
        }

        public List<DialogueData> _datas;
        public string _startText;

        public void Init() { }

        public void Init(DialogueData data)
        {
            SetUI(data);
        }

        public void Init(List<DialogueData> datas)
        {
            // Copying keeps the later RemoveAt calls from altering the caller's list.
            _datas = new List<DialogueData>();
            _datas.Clear();
            _datas.AddRange(datas);

            // An empty list throws here. With three entries, the first is shown and two stay
            // queued for Next.
            SetUI(datas[0]);

            // Both branches drop the entry just shown.
            if (_datas.Count > 1)
                _datas.RemoveAt(0);
            else
                _datas.Clear();
        }

        public void SetUI(DialogueData data)
        {   
            _sequence = Play();
            _startText = data.Text;
            string text = TableManager.Instance.GetGlobalization("Dialogue", _startText);
            _text.Text = text;
        }

        public override async UniTask OpenUI()
        {
            gameObject.SetActive(true);

            _currState = ClosableUIState.Open;
            // In uGUI the first sibling draws behind later siblings.
            transform.SetAsFirstSibling();

            State = DialogueState.Start;
        }

        public override async UniTask CloseUI()
        {
            gameObject.SetActive(false);

            _currState = ClosableUIState.Close;
        }

        public override void OnCloseRequest() { }

        public bool SkipSequence()
        {
            // Kill(true) completes the fade, so its onComplete still sets State to End. True means
            // a running fade was cut short, or the window was only opened. False means the line
            // was already fully shown, so the caller can advance.
            switch (State)
            {
                case DialogueState.Start:
                    _sequence?.Kill(true);
                    return true;

                case DialogueState.Play:
                    _sequence?.Kill(true);
                    return true;

                case DialogueState.End:
                    return false;
            }

            return false;
        }
        public async void Next()
        {
            // A null or empty queue means the last line has been shown.
            if (_datas == null || _datas.Count == 0)
            {
                await CloseUI();
                // One frame passes between deactivating the window and popping it from UIManager.
                await UniTask.Yield();
                UIManager.Instance.PopUI();
                PlayManager.Instance.EraseHeroine();
                return;
            }

            ShowNextData();

            await UniTask.Yield();
        }

        public void ShowNextData()
        {
            // This relies on a non-empty queue, which Next checks before calling.
            DialogueData data = _datas[ 0 ];

            _datas.RemoveAt(0);

            _sequence = Play();

            _startText = data.Text;

            string text = TableManager.Instance.GetGlobalization("Dialogue", _startText);
            _text.Text = text;
        }

        public Sequence Play()
        {
            State = DialogueState.Play;
            
            Sequence sequence = DOTween.Sequence();
            // The fade starts from the current alpha, which StartDialogue resets to zero.
            sequence.Append(_canvasGroup.DOFade(1, 1));
            sequence.onComplete += () => State = DialogueState.End;

            return sequence;
        }

        public void ApplyText()
        {
            // This re-resolves the stored key, so a language change updates the line on screen.
            string text = TableManager.Instance.GetGlobalization("Dialogue", _startText);
            _text.Text = text;
        }

        #region Dialogue flow
        public DialogueFlow Flow => DialogueFlow.On(this);

        public UniTask StartDialogue(DialogueData data, bool autoClose = true) => StartDialogue(new List<DialogueData> { data }, autoClose);

        public UniTask StartDialogue(List<DialogueData> datas, bool autoClose = true)
        {
            _canvasGroup.alpha = 0;
            return Flow.Run(datas, autoClose);
        }

        public void EndDialogue() => Flow.End(_sequence, _datas);

        public UniTask ApplyLocalizeData() => Flow.Localize(_startText);
        #endregion
    }
}
