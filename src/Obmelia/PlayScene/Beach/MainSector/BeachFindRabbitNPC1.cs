/*
 * Runs a clickable mission spot tied to the in-progress mission whose MessageType is
 * "FindRabbit_b_fond1". Its bubble is shown from chapter 2 progress 3 onward, as long as that
 * mission is not cleared. A click first checks for Progress 1, which plays the closing dialog and
 * marks the mission cleared. Otherwise, in the beach scene past that story point, the click picks
 * a dialog or starts the mission according to the mission's state.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.Common;
using Obmelia.PlayScene.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachFindRabbitNPC1 : SpotObject, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public GameObject _bubble;

        public bool _interactable;

        /// <summary>
        /// Searches the in-progress list on every access, so each read reflects the current list
        /// and yields null when no such mission is in progress.
        /// </summary>
        public MissionDTO MissionData =>
            Array.Find(MissionManager.Data.MissionData.MissionInProgresses, x => x.MessageType == "FindRabbit_b_fond1");

        public override bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public override void Show()
        {
            base.Show();

            RefreshTimely();

            Highlight();
        }

        public void RefreshTimely()
        {
            _bubble.SetActive(false);

            // && binds tighter than ||, so the story test means chapter 2 with progress at least
            // 3, or any later chapter. The "not cleared" pattern is also true for null. Chapter 2
            // progress 2 hides the bubble; chapter 3 shows it unless the mission is cleared.
            if ((StoryManager.Chapter == 2 && StoryManager.StoryProgress >= 3 ||
                 StoryManager.Chapter > 2) &&
                MissionData is not {IsCleared: true})
            {
                _bubble.SetActive(true);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            // Hover is ignored unless the UI manager is at its base sorting order.
            if (UIManager.GetSortingOrder() != UIManager.BaseSortingOrder)
            {
                return;
            }

            base.Highlight();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            if (UIManager.GetSortingOrder() != UIManager.BaseSortingOrder)
            {
                return;
            }

            // Leaving while the highlight tween is still active skips the second Highlight call.
            if (_highlightTweener != null && _highlightTweener.active is true)
            {
                return;
            }

            base.Highlight();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            // Checked before the scene and story gates, so a mission at Progress 1 is cleared on
            // click from any scene, whatever its IsCompleted value.
            if (MissionData is {Progress: 1})
            {
                SoundManager.SoundPlay("UI_npc_접촉");
                var dialog = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Fishing_NPC1_3"));
                await UniTask.WaitUntil(() => dialog.IsObjectRemoved);

                // The mission is marked cleared only after the dialog object is removed, and it is
                // saved before the alert and the cleared callback.
                MissionData._isCleared = true;
                GameManager.Instance.SaveGame();
                UIManager.Alert("Mission", $"미션 \"{MissionData._missionName}\"에 성공하였습니다.");
                MissionManager.OnMissionCleared?.Invoke();
                return;
            }

            if (SceneManager.GetActiveScene().buildIndex == Constants.Scenes.BEACH_SCENE_INDEX)
            {
                SoundManager.SoundPlay("UI_npc_접촉");
                // Before chapter 2 progress 3, the click only plays the sound.
                if (StoryManager.Chapter < 2 || StoryManager.Chapter == 2 && StoryManager.StoryProgress < 3)
                {
                }
                else
                {
                    if (MissionData == null)
                    {
                        var dialog = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Fishing_NPC1_-1"));
                        await UniTask.WaitUntil(() => dialog.IsObjectRemoved);
                    }
                    else if (MissionData is {IsCompleted: false})
                    {
                        // Reached for any mission that is not completed and not at Progress 1. It
                        // looks up the read-only data, awaits the popup, records the start event
                        // with chapter, progress and finish requirement, then calls MissionInvoke
                        // with the subject type.
                        ReadOnlyMissionDTO data = MissionManager.FindMissionData(MissionData._missionId, MissionData._relatedSubjectId);

                        var tween = MissionManager.ShowMissionPopup(true, "FindRabbit_b_fond1", out _);
                        await tween.PlayTask();

                        var adjust = AnalyticsManager.AssetEntry("adjust_mission_start");

                        adjust.RecordEvent(new Dictionary<string, string>()
                        {
                            {"event_id", $"ingame_mission_start_{data._missionName}"},
                            {"param_1", StoryManager.Chapter.ToString()},
                            {"param_2", StoryManager.StoryProgress.ToString()},
                            {"param_3", data._finishRequirement.ToString()},
                        });

                        MissionManager.MissionInvoke(data._subjectType);
                    }
                    else if (MissionData is {IsCleared: false})
                    {
                        // Completed but not yet cleared.
                        var dialog = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Fishing_NPC1_+1"));
                        await UniTask.WaitUntil(() => dialog.IsObjectRemoved);
                    }
                    else
                    {
                        // A cleared mission gets the same dialog as a missing one.
                        var dialog = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Fishing_NPC1_-1"));
                        await UniTask.WaitUntil(() => dialog.IsObjectRemoved);
                    }
                }
            }
        }
    }
}
