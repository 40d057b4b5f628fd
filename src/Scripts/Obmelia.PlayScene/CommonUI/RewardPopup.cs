/*
 * Shows a popup listing granted rewards. Init() must prepare the slot pool first; after that,
 * Init(List) takes one pooled RewardSlot per entry, places it under _slotParent and grants that
 * reward as it goes. OpenUI and CloseUI wait out any running tween before OpenProcess or
 * CloseProcess toggles input on the canvas group and sets _state, and the open path also plays the
 * show clip. A close request closes asynchronously and then deactivates the object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    public class RewardPopup : ClosableUI, IInitializable, IInitializable<List<RewardSlotData>>, ILocalizable
    {
        public enum State
        {
            Showing,
            Idle,
            Hiding
        }

        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public GameObject  _mainPanel;

        [SerializeField, Space]
        public GameObject _contentPanel;

        [SerializeField, Space]
        public Text _titleText;

        [SerializeField, Space]
        public Transform _slotParent;
        [SerializeField] public Transform _slotPoolParent;

        [SerializeField] public RewardSlot _slotPrefab;

        [SerializeField, Space]
        public AdvButton _closeButton;
        [SerializeField] public Text _closeButtonText;

        [SerializeField, Space]
        public AudioClip _showAudioClip;

        /// <summary>
        /// ActiveSlots lists the slots taken from SlotPool for display. OpenProcess hands each one
        /// back to the pool and empties the list.
        /// </summary>
        public readonly ObjectPool<RewardSlot> SlotPool    = new();
        public readonly List<RewardSlot>       ActiveSlots = new();

        [NonSerialized] public Sequence _sequence;
        public                 State    _state = State.Idle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            SlotPool.Init(_slotPrefab, null, _slotPoolParent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(List<RewardSlotData> datas)
        {
            // Each entry is granted right after its slot is set up. With an empty list, nothing is
            // created or granted, and an exception partway through leaves the earlier entries
            // already granted.
            foreach (var data in datas)
            {
                RewardSlot slot = SlotPool.Get();

                slot.Init(data);
                slot.transform.SetParent(_slotParent, false);
                ActiveSlots.Add(slot);

                data.Grant();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask ApplyLocalizeData()
        {
            await Localize.SetTextAsync(_titleText, LocalizeKeys.REWARDPOPUP_MAIN_TITLE);
            await Localize.SetTextAsync(_closeButtonText, LocalizeKeys.REWARDPOPUP_CLOSE_BUTTON);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask OpenUI()
        {
            // A running tween is replaced by the hiding sequence and awaited before the show sound
            // plays and OpenProcess runs.
            if (_sequence != null)
            {
                _sequence.Kill();
                _sequence = SetupHidingSequence();
                _sequence.Play();

                await _sequence.AsyncWaitForCompletion();
            }

            SoundManager.Play(_showAudioClip);

            OpenProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask CloseUI()
        {
            if (_sequence != null)
            {
                _sequence.Kill();
                _sequence = SetupHidingSequence();
                _sequence.Play();

                await _sequence.AsyncWaitForCompletion();
            }

            CloseProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCloseRequest()
        {
            // Does not call the base close request. The close runs fire-and-forget, so this method
            // returns before CloseUI finishes, and the object is turned off only if it is still
            // active by then.
            async UniTask Callback()
            {
                await CloseUI();

                if(gameObject.activeSelf)
                    gameObject.SetActive(false);
            }

            Callback().Forget();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenProcess()
        {
            // Returns every slot in ActiveSlots to the pool before enabling input, leaving the
            // list empty.
            ActiveSlots.ForEach(it => SlotPool.Return(it));
            ActiveSlots.Clear();

            _canvasGroup.interactable   = true;
            _canvasGroup.blocksRaycasts = true;
            _state                      = State.Idle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseProcess()
        {
            _canvasGroup.interactable   = false;
            _canvasGroup.blocksRaycasts = false;
            _state                      = State.Hiding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence SetupShowingSequence()
        {
            // Timeline: the callback shows the group at alpha 1 and half scale. Over the next 0.15
            // s the alpha fades back to its stored value while the panel overshoots to 1.25 with
            // OutCirc, and a second 0.15 s step settles it at 1, about 0.3 s in all.
            var originalCanvasGroupAlpha = _canvasGroup.alpha;

            _contentPanel.transform.localScale    = new(0.5f, 0.5f);
            _canvasGroup.alpha = 0;

            Sequence sequence = DOTween.Sequence()
                                       .AppendCallback(() =>
                                        {
                                            _canvasGroup.alpha              = 1;
                                            _contentPanel.transform.localScale = new(0.5f, 0.5f);
                                        }
                                       )
                                       .Append(_canvasGroup.DOFade(originalCanvasGroupAlpha, 0.15f))
                                       .Join(_contentPanel.transform.DOScale(1.25f, 0.15f)
                                                          .SetEase(Ease.OutCirc))
                                       .Append(_contentPanel.transform.DOScale(1f, 0.15f));

            return sequence;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence SetupHidingSequence()
        {
            // Only turns off input and raycasts; the matching _state change is made by
            // CloseProcess.
            Sequence sequence = DOTween.Sequence()
                                       .AppendCallback(() =>
                                        {
                                            _canvasGroup.interactable   = false;
                                            _canvasGroup.blocksRaycasts = false;
                                        }
                                       );

            return sequence;
        }
    }
}
