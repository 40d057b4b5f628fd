/*
 * Builds and drives the mission window. Init fills the tab list from pooled MissionTabItem
 * objects, one for each table mission whose runtime data counts as standard, and each tab's click
 * asks UIManager to open that mission's content. Select shows at most one of three content panels,
 * chosen by mission type. UpdateContentPanelOnOpen either passes the pending updated-mission list
 * to the mega mission graph UI or falls back to a fixed tab. MissionObserver notifications refresh
 * tab backgrounds, while OpenUI and CloseUI end in OpenProcess or CloseProcess, which toggle input
 * on the canvas group and set the _state field.
 */
using Obmelia.PlayScene.CommonUI.Mission;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameUI = Obmelia.PlayScene.CommonUI.BottomButtonUI; // the play scene's bottom bar holds the mission button

namespace Obmelia.PlayScene.CommonUI
{
    public partial class MissionUI : ClosableUI, IInitializable, ISubscriber, ILocalizable
    {
        /// <summary>
        /// Open/close phase of the window: OpenProcess and the completion callbacks set Idle, and
        /// CloseProcess sets Hiding.
        /// </summary>
        public enum State
        {
            Showing,
            Idle,
            Hiding,
        }

        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public GameObject  _mainPanel;
        [SerializeField] public Button      _dimImageButton;

        [SerializeField, Space]
        public GameObject _tabPanel;

        [SerializeField] public Transform _tabItemParent;
        [SerializeField] public Transform _tabItemPoolParent;
        [SerializeField] public MissionTabItem _tabItemPrefab;

        [SerializeField, Space]
        public GameObject _emptyPanel;
        [SerializeField] public Text _noMissionText;

        [SerializeField, Space]
        public TreasureContentPanel _treasureContentPanel;
        [SerializeField] public ContentPanel _heroineContentPanel;
        [SerializeField] public ContentPanel _contentPanel;
        
        /// <summary>
        /// Init fills this pool from _tabItemPrefab and parks spare items under _tabItemPoolParent.
        /// The tabs it hands out are kept in ActiveTabItems in creation order, and every lookup by
        /// MissionID scans that list.
        /// </summary>
        public readonly ObjectPool<MissionTabItem> TabItemPool       = new();
        public readonly List<MissionTabItem>       ActiveTabItems    = new();
        public          MissionTabItem             _selectedMissionTabItem;
        /// <summary>
        /// IDs whose content should be shown on open. ShowInfo removes an ID once its tab is shown,
        /// and OnCloseRequest empties the whole list.
        /// </summary>
        public List<MissionID> _updatedMissionIDs;
        
        public IReadOnlyList<MissionID> UpdatedMissionIDs => _updatedMissionIDs;

        [NonSerialized] public Sequence _sequence;
        public                 State    _state = State.Idle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            _canvasGroup.gameObject.SetActive(true);

            TabItemPool.Init(_tabItemPrefab, null, _tabItemPoolParent);
            // Keeps only table IDs whose runtime DTO passes IsStandardMission; each tab's icon
            // then comes from the matching table entry.
            DataManager.Mission.TableDict.Keys.Where(missionID =>
                       {
                           var dto = DataManager.Mission.Data[missionID];
                           return MissionUtils.IsStandardMission(dto);
                       }
                      )
                       .ForEach(missionID =>
                        {
                            MissionTabItem tabItem = TabItemPool.Get();

                            MissionTabData tabData = new MissionTabData()
                            {
                                TabIcon = DataManager.Mission.TableDict[missionID].Icon,
                                MissionID = missionID,
                            };

                            // Init(tabData) has to come before Init(this), because the MissionUI
                            // overload reads _data.MissionID to name the object; UpdateBG reads
                            // the same ID.
                            tabItem.Init(tabData);
                            tabItem.Init(this);
                            tabItem.UpdateBG();
                            // Passing false keeps the prefab's local layout values instead of
                            // preserving its world position under the new parent.
                            tabItem.transform.SetParent(_tabItemParent, false);

                            ActiveTabItems.Add(tabItem);
                        }
                       );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SubscribeObserver()
        {
            MissionObserver.Subscribe(this, OnMissionStateChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask ApplyLocalizeData()
        {
            // Backgrounds are refreshed synchronously first. The three panels then localize
            // concurrently, and the method finishes when the slowest one does.
            foreach (var item in ActiveTabItems)
                item.UpdateBG();

            await UniTask.WhenAll(_treasureContentPanel.ApplyLocalizeData(),
                                  _heroineContentPanel.ApplyLocalizeData(),
                                  _contentPanel.ApplyLocalizeData());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowInfo(MissionID missionID)
        {
            // Clears the highlight on every tab before selecting, so only the matching tab ends up
            // highlighted. An ID with no tab makes Select(null) clear the selection, and the ID is
            // removed from the pending list either way.
            ActiveTabItems.ForEach(it => it.Unselect());
            
            MissionTabItem targetItem = ActiveTabItems.FirstOrDefault(it=> it._data.MissionID == missionID);
            
            Select(targetItem);
            _updatedMissionIDs.Remove(missionID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Select(MissionTabItem tabItem)
        {
            // Unselects the previous tab first. With a null argument this only clears the
            // selection and leaves the content panels as they were.
            _selectedMissionTabItem?.Unselect();

            _selectedMissionTabItem = tabItem;
            _selectedMissionTabItem?.Select();

            if (tabItem == null)
                return;

            var missionData = DataManager.Mission.TableDict[tabItem._data.MissionID];

            // All three panels are hidden before the switch, so a mission type with no case below
            // leaves none of them visible. Collect and TalkTime share _contentPanel.
            _treasureContentPanel.gameObject.SetActive(false);
            _heroineContentPanel.gameObject.SetActive(false);
            _contentPanel.gameObject.SetActive(false);

            switch(missionData.Type)
            {
                case MissionType.Heroine:
                    _heroineContentPanel.Init(tabItem._data.MissionID);
                    _heroineContentPanel.gameObject.SetActive(true);

                    break;
                case MissionType.Collect:
                case MissionType.TalkTime:
                    _contentPanel.Init(tabItem._data.MissionID);
                    _contentPanel.gameObject.SetActive(true);

                    break;
                case MissionType.Treasure:
                    _treasureContentPanel.Init(tabItem._data.MissionID);
                    _treasureContentPanel.gameObject.SetActive(true);
                    
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask OpenUI()
        {
            // When a tween exists, it is killed and replaced by a hiding sequence, which plays to
            // completion before input is enabled. With no tween, OpenProcess runs at once.
            if (_sequence != null)
            {
                _sequence.Kill();
                _sequence = SetupHidingSequence();
                _sequence.Play();

                await _sequence.AsyncWaitForCompletion();
            }

            OpenProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask CloseUI()
        {
            // Uses the same kill-and-replace wait as OpenUI, then ends in CloseProcess instead.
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
            // The true argument lets the search include inactive objects, so the bottom bar is
            // found even when it is hidden. Its mission button's highlight loop is stopped here
            // and retried after the close request and the clearing of updated IDs.
            var gameUI   = FindObjectOfType<GameUI>(true);
            var missionUIButton = gameUI._missionButton;
            var hlight = missionUIButton.GetComponentInChildren<HighlightSkeletonGraphic>();
            
            hlight.StopLoop();
            
            base.OnCloseRequest();
            _updatedMissionIDs.Clear();
            hlight.TryPlayLoop();

            // After closing, the selected tab's panel is reinitialized for Collect and Treasure
            // missions only; other types and a null selection are left as they are.
            if(_selectedMissionTabItem == null)
                return;
            
            var missionData = DataManager.Mission.TableDict[_selectedMissionTabItem._data.MissionID];

            switch (missionData.Type)
            {
                case MissionType.Collect:
                    _contentPanel.Init(_selectedMissionTabItem._data.MissionID);
                    break;
                case MissionType.Treasure:
                    _treasureContentPanel.Init(_selectedMissionTabItem._data.MissionID);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenProcess()
        {
            _canvasGroup.interactable   = true;
            _canvasGroup.blocksRaycasts = true;
            _state                      = State.Idle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseProcess()
        {
            // Unselect only hides the tab highlights. _selectedMissionTabItem still points at the
            // last tab, which OnCloseRequest reads.
            _canvasGroup.interactable   = false;
            _canvasGroup.blocksRaycasts = false;
            _state                      = State.Hiding;

            ActiveTabItems.ForEach(it => it.Unselect());
        }

        /// <summary>
        /// This is the handler given to MissionObserver in SubscribeObserver. It unpacks the tuple
        /// and forwards to the two-argument overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMissionStateChanged((MissionID, MissionState) tuple)
        {
            (var missionID, var state) = tuple;

            OnMissionStateChanged(missionID, state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMissionStateChanged(MissionID missionID, MissionState state)
        {
            // For a mission with no tab, FirstOrDefault returns null and the call is skipped.
            ActiveTabItems.FirstOrDefault(it => it._data.MissionID == missionID)?
                          .UpdateBG();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask UpdateContentPanelOnOpen()
        {
            // With pending IDs, it waits 1 s, opens the mega mission graph UI with the list as
            // shared data, waits 0.25 s more, and then shows the first ID, which ShowInfo removes
            // from the list. With none pending, the MegaMission_S07_1 tab is selected, or the
            // selection is cleared if that tab does not exist.
            if(_updatedMissionIDs != null && _updatedMissionIDs.Count > 0)
            {
                await UniTask.Delay(TimeSpan.FromSeconds(1f));
                
                UISharedData sharedData = UISharedData.Create(_updatedMissionIDs);
                
                gameObject.ShowUI(UIType.UI_MegaMissionGraph, sharedData);
                
                await UniTask.Delay(TimeSpan.FromSeconds(0.25f));
                
                ShowInfo(_updatedMissionIDs[0]);
            }
            else
            {
                var targetItem = ActiveTabItems.Find(i => i._data.MissionID == MissionID.MegaMission_S07_1);
                Select(targetItem);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence SetupShowingSequence()
        {
            // Example: with a stored alpha of 0.8, the group stays hidden at 0 until the sequence
            // starts, jumps to 1 in the callback, and then fades to 0.8 over 0.15 s.
            var originalCanvasGroupAlpha = _canvasGroup.alpha;

            _canvasGroup.alpha = 0;

            Sequence sequence = DOTween.Sequence()
                                       .AppendCallback(() => { _canvasGroup.alpha = 1; })
                                       .Append(_canvasGroup.DOFade(originalCanvasGroupAlpha, 0.15f));

            return sequence;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShowingComplete()
        {
            _state = State.Idle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sequence SetupHidingSequence()
        {
            return DOTween.Sequence();
        }

        /// <summary>
        /// Deactivates the whole GameObject and returns _state to Idle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHidingComplete()
        {
            gameObject.SetActive(false);

            _state = State.Idle;
        }
    }
}
