/*
 * Shows a dimmed panel of interaction buttons and animates it in and out. The parameterless Init
 * builds two entries that move to the kitchen or classroom scene, and Init(datas) turns each entry
 * into a pooled InteractionButton tracked in ActivateSelection. OpenUI shows only those buttons,
 * waits a frame for layout, then plays an open sequence joined with a slide of the button column
 * to y 0. A button click plays the close sequence with the reverse slide. Only when that completes
 * does it run the entry's OnClick and ask UIManager to close this UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene
{
    public partial class InteractionUI : ClosableUI, IInitializable, IInitializable<List<InteractionUIData>>
    {
        [SerializeField]
        public CanvasGroup _canvasGroup;
        [SerializeField]
        public GameObject _mainPanel;
        [SerializeField]
        public Button _dimImageButton;

        [Space(10)]
        [SerializeField]
        public RectTransform _selectionParent;
        [SerializeField]
        public Transform _selectionPoolParent;
        [SerializeField]
        public InteractionButton _selectionPrefab;

        [Space(10)]
        [SerializeField]
        public Vector2 _spacing;

        public readonly ObjectPool<InteractionButton> SelectionPool = new();
        /// <summary>
        /// Buttons built by the last Init(datas), in data order; the hide slide reads the first and
        /// last entries.
        /// </summary>
        public readonly List<InteractionButton> ActivateSelection = new();

        public Sequence _sequence;

        #region Init
        public void Init()
        {
            var datas = new List<InteractionUIData>();

            var moveUIManager = MoveUIManager.Instance;

            moveUIManager.Init();

            datas.Add(new InteractionUIData
            {
                ButtonText = "부엌",
                OnClick = data =>
                {
                    // The move is skipped when IsNotCloseAnyOpenUI returns false.
                    if (!moveUIManager.IsNotCloseAnyOpenUI())
                    {
                        return;
                    }

                    // The returned value is discarded, so the click handler does not wait for the
                    // scene move.
                    _ = MoveScene.MoveToKitchenScene();
                }
            });

            datas.Add(new InteractionUIData
            {
                ButtonText = "교실",
                OnClick = data =>
                {
                    if (!moveUIManager.IsNotCloseAnyOpenUI())
                    {
                        return;
                    }

                    MoveScene.MoveToClassRoomScene();
                }
            });

            Init(datas);
        }

        public void Init(List<InteractionUIData> datas)
        {
            SelectionPool.DestroyAllFromSceneAfterClear();
            // Cleared before rebuilding, so the list holds only the buttons for the given datas.
            ActivateSelection.Clear();

            foreach (var data in datas)
            {
                // Reuses a pooled button when the pool yields a non-null one; otherwise it
                // instantiates the prefab under _selectionParent.
                var selection = SelectionPool.SpawnOrCreate(foundInstance =>
                foundInstance != null, _ => Object.Instantiate(_selectionPrefab, _selectionParent));

                selection.Init(data);
                ActivateSelection.Add(selection);

                selection.onPointerClick += OnSelectionClick;
            }
        } 
        #endregion

        #region Open / Close
        public void SetDimImageButtonInteractable(bool interactable)
        {
            _dimImageButton.interactable = interactable;
        }

        public void Show()
        {
            if (_sequence != null)
            {
                _sequence.Kill();
            }

            _selectionParent.gameObject.SetActive(true);
            _selectionParent.anchoredPosition = Vector2.zero;
            _mainPanel.SetActive(true);
            _canvasGroup.alpha = 1;
        }

        public void Hide()
        {
            if (_sequence != null)
            {
                _sequence.Kill();
            }

            _selectionParent.gameObject.SetActive(false);
            _mainPanel.SetActive(false);
            _canvasGroup.alpha = 0;
        }

        public override async UniTask OpenUI()
        {
            if (_sequence != null)
            {
                _sequence.Kill();
            }

            _selectionParent.gameObject.SetActive(true);

            // GetComponentsInChildren without includeInactive returns only active buttons. Hiding
            // them and then re-enabling ActivateSelection leaves just the current set visible.
            foreach (var selection in _selectionParent.GetComponentsInChildren<InteractionButton>())
            {
                selection.gameObject.SetActive(false);
            }

            _mainPanel.SetActive(true);
            _canvasGroup.alpha = 1;

            foreach (var selection in ActivateSelection)
            {
                selection.gameObject.SetActive(true);
            }

            // One frame is awaited so the newly activated buttons are in the layout before the
            // forced rebuild and the position reads.
            await UniTask.NextFrame();

            _selectionParent.ForceUpdateRectLayout();

            var sequence = CreateOpenSequence();
            sequence.Join(CreateShowOpenFlexiableVerticalLayoutGroupSequence());

            await UniTask.WaitUntil(() => !sequence.IsActive() || sequence.IsComplete());
        }

        public override async UniTask CloseUI()
        {
            if (_sequence != null)
            {
                _sequence.Kill();
            }

            await UniTask.WaitUntil(() => !_sequence.IsActive() || _sequence.IsComplete());
        } 
        #endregion

        #region Methods
        public void OnSelectionClick(InteractionButton selection)
        {
            var sequence = CreateCloseSequence();

            sequence.Join(CreateHideOpenFlexiableVerticalLayoutGroupSequence());

            sequence.OnComplete(() =>
            {
                // Runs only if the close sequence completes; a killed sequence skips both the
                // action and the close.
                selection.State.Data.OnClick(selection.State.Data);

                if (UIManager.Exists)
                {
                    UIManager.Instance.CloseUI<InteractionUI>();
                }
            });
        }

        public Sequence CreateShowOpenFlexiableVerticalLayoutGroupSequence()
        {
            var originalAnchoredPosition = _selectionParent.anchoredPosition;

            var sequence = DOTween.Sequence();

            // The getter is read when the tween starts, while the current y still equals the
            // captured one, so a start of 40 makes the column begin at 80 before easing with
            // InBack to 0 over 0.7 s. The setter keeps x at 0.
            sequence.Append(DOTween.To(() => _selectionParent.anchoredPosition.y + originalAnchoredPosition.y, x => _selectionParent.anchoredPosition = new Vector2(0, x), 0f, 0.7f).SetEase(Ease.InBack));

            _sequence = sequence;

            return sequence;
        }

        public Sequence CreateHideOpenFlexiableVerticalLayoutGroupSequence()
        {
            var originalAnchoredPosition = _selectionParent.anchoredPosition;

            var sequence = DOTween.Sequence();

            // The target y is the starting y minus the world-space height from the first button to
            // the last. For example, a first button at y 300, a last at y 100 and a start of 0
            // give a target of 200. This needs at least one active button, since First and Last
            // throw on an empty list.
            sequence.Append(DOTween.To(() => _selectionParent.anchoredPosition.y + originalAnchoredPosition.y, x => _selectionParent.anchoredPosition = new Vector2(0, x), originalAnchoredPosition.y - (ActivateSelection.Last().swapRectTransform.position.y - ActivateSelection.First().swapRectTransform.position.y), 0.7f).SetEase(Ease.OutBack));

            _sequence = sequence;

            return sequence;
        } 
        #endregion
    }
}
