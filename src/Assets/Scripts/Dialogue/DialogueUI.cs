using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Obmelia.PlayScene.Date;
using UnityEngine.UI;
using Utage;

namespace Obmelia.PlayScene
{
    public partial class DialogueData
    {
        /// <summary>
        /// A line may carry either a talker name or a half-body name. The constructors without a
        /// parameter leave that field null, and likewise Option.
        /// </summary>
        public string Talker;
        public string HalfBodyName;
        public string Text;
        public DialogueOption Option;

        public DialogueData() { }

        public DialogueData(string talker, string text)
        {
            Talker = talker;
            HalfBodyName = null;
            Text = text;
            Option = null;
        }
        public DialogueData(string talker, string halfBodyName, string text)
        {
            Talker = talker;
            HalfBodyName = halfBodyName;
            Text = text;
            Option = null;
        }
        public DialogueData(string talker, string text, DialogueOption option)
        {
            Talker = talker;
            HalfBodyName = null;
            Text = text;
            Option = option;
        }
        public DialogueData(string talker, string halfBodyName, string text, DialogueOption option)
        {
            Talker = talker;
            HalfBodyName = halfBodyName;
            Text = text;
            Option = option;
        }

        #region Fields used by dates, missions and heroine talk
        public CharacterID CharacterID;
        public CharacterPatternID PatternID;
        public DialogueEmotion dialogueEmotion;
        public DialogueType Type;
        public bool IsPlayerTalk;
        public bool LoveState;
        public List<EventID> TriggerEvents;
        public float displayTime;
        public float invalidTime;
        public float nextTime;
        public int voicebit;
        public bool DisplayHeartMat;
        public List<EventID> ConditionIDs = new();

        /// <summary>
        /// These aliases share the same fields. Writing dialogue or DialogueContent overwrites
        /// Text, and characterID writes CharacterID.
        /// </summary>
        public CharacterID characterID { get => CharacterID; set => CharacterID = value; }
        public CharacterID Character => CharacterID;
        public DialogueEmotion Emotion => dialogueEmotion;
        public string Name => Talker;
        public string dialogue { get => Text; set => Text = value; }
        public string Dialog => Text;
        public string DialogueContent { get => Text; set => Text = value; }

        /// <summary>
        /// Only the talker name is localized here. Body's enum name is stored as Text and is
        /// resolved later through the "Dialogue" table when the line is shown.
        /// </summary>
        public static DialogueData Create(bool IsPlayerAnim, LocalizationID Name, LocalizationID Body, int VoiceIndex)
            => new DialogueData(LocalizeManager.LocalizeText(Name.ToString()), Body.ToString()) { IsPlayerTalk = IsPlayerAnim, voicebit = VoiceIndex };

        // Activates the events this line triggers
        public void TriggerDialogue()
        {
            // A line with no trigger events, or a scene without an EventManager, does nothing
            // here.
            if (TriggerEvents == null || EventManager.Instance == null) return;
            foreach (var eventID in TriggerEvents)
                EventManager.Instance.ActivateEvent(eventID);
        }

        // Takes the line from the scenario text table by its key
        public void ConstructDialogueDataScrBin(string key) => Text = key;
        #endregion
    }
    
    public class DialogueUI : ClosableUI, IInitializable, 
        IInitializable<DialogueData>, IInitializable<List<DialogueData>>, DialogueFlow.IWindow
    {
        [SerializeField] public GameObject _mainPanel;

        [Space]
        [SerializeField] public GameObject _namePanel;
        [SerializeField] public Text _nameText;

        [SerializeField] public CanvasGroup _textCanvasGroup;

        [SerializeField] public UguiNovelText _text;

        [SerializeField] public float _speed;

        [Space]
        [SerializeField] public GameObject _nextIcon;

        public Sequence _sequence;
        
        /// <summary>
        /// The next icon is visible only in End, so it never shows while the text is still fading
        /// in.
        /// </summary>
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

        /// <summary>
        /// The caller's list is copied, so removing lines here never touches it. For three lines,
        /// the first is shown at once and two stay queued. An empty list throws on datas[0].
        /// </summary>
        public void Init(List<DialogueData> datas)
        {
            _datas = new List<DialogueData>();
            _datas.Clear();
            _datas.AddRange(datas);

            SetUI(datas[0]);

            if (_datas.Count > 1)
                _datas.RemoveAt(0);
            else
                _datas.Clear();
        }

        public void SetUI(DialogueData data)
        {
            // A null or empty talker hides the whole name panel rather than showing a blank name.
            if (string.IsNullOrEmpty(data.Talker))
            {
                _namePanel.SetActive(false);
            }
            else
            {
                _namePanel.SetActive(true);
                _nameText.text = data.Talker;
            }
            // Play resets alpha to 0 before the new text is assigned, so the old line is never
            // shown at full alpha with new content.
            _sequence = Play();
            // The key is kept, not the looked-up string, so ApplyText can resolve it again for
            // another language.
            _startText = data.Text;
            string text = TableManager.Instance.GetGlobalization("Dialogue", _startText);
            _text.Text = text;
        }

        public override async UniTask OpenUI()
        {
            gameObject.SetActive(true);

            _currState = ClosableUIState.Open;
            // The window becomes the first sibling, so uGUI draws it beneath its siblings.
            transform.SetAsFirstSibling();

            // This hides the next icon. A sequence already started by SetUI still switches to End
            // when it completes.
            State = DialogueState.Start;
        }

        public override async UniTask CloseUI()
        {
            gameObject.SetActive(false);

            _currState = ClosableUIState.Close;
        }

        public override void OnCloseRequest() { }

        /// <summary>
        /// Kill(true) completes the fade before killing it, which runs onComplete and sets End. It
        /// returns true when a fade was cut short, and false when the line is already fully shown
        /// and the caller should advance.
        /// </summary>
        public bool SkipSequence()
        {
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
            // With no queued lines, the window closes and waits one frame before it is popped from
            // UIManager.
            if (_datas == null || _datas.Count == 0)
            {
                await CloseUI();
                await UniTask.Yield();
                UIManager.Instance.PopUI();
                return;
            }

            ShowNextData();

            await UniTask.Yield();
        }

        /// <summary>
        /// This assumes at least one queued line. Next checks for that before calling it.
        /// </summary>
        public void ShowNextData()
        {
            DialogueData data = _datas[ 0 ];

            _datas.RemoveAt(0);

            if (string.IsNullOrEmpty(data.Talker))
            {
                _namePanel.SetActive(false);
            }
            else
            {
                _namePanel.SetActive(true);
                _nameText.text = data.Talker;
            }

            _sequence = Play();

            _startText = data.Text;

            string text = TableManager.Instance.GetGlobalization("Dialogue", _startText);
            _text.Text = text;
        }

        public Sequence Play()
        {
            State = DialogueState.Play;

            _textCanvasGroup.alpha = 0;
            Sequence sequence = DOTween.Sequence();
            // The fade goes from 0 to 1 over 0.1 seconds. After that, State becomes End and the
            // next icon appears.
            sequence.Append(_textCanvasGroup.DOFade(1, 0.1f));
            sequence.onComplete += () => State = DialogueState.End;

            return sequence;
        }

        /// <summary>
        /// This re-resolves the stored key, so a language change updates the visible line without
        /// advancing.
        /// </summary>
        public void ApplyText()
        {
            string text = TableManager.Instance.GetGlobalization("Dialogue", _startText);
            _text.Text = text;
        }

        #region Dialogue flow
        public DialogueFlow Flow => DialogueFlow.On(this);

        /// <summary>
        /// A single line is wrapped in a one-item list so both overloads share the same flow.
        /// </summary>
        public UniTask StartDialogue(DialogueData data, bool autoClose = true) => StartDialogue(new List<DialogueData> { data }, autoClose);

        public UniTask StartDialogue(List<DialogueData> datas, bool autoClose = true) => Flow.Run(datas, autoClose);

        /// <summary>
        /// The current sequence and the remaining queue are handed over so the flow can finish or
        /// discard them.
        /// </summary>
        public void EndDialogue() => Flow.End(_sequence, _datas);

        public UniTask ApplyLocalizeData() => Flow.Localize(_startText);
        #endregion
    }
}
