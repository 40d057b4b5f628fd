/*
 * Runs a clickable character spot tied to the in-progress mission with MessageType "Beach_haruko".
 * Hovering toggles the bubble and the base highlight, and RefreshTimely picks the bubble text from
 * story position and mission progress. A click saves the game. Then, in the beach scene, it alerts
 * when no mission exists, starts the mission after four dialogs, shows a waiting dialog, or offers
 * a popup that can switch to the fishing scene. Init must run before pointer input because it is
 * what enables interaction.
 */
using System;
using System.Collections.Generic;
using Obmelia.Common;
using Obmelia.PlayScene.Common;
using Obmelia.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachHaruko : SpotObject, IInitializable, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public GameObject _bubble;

        public bool _interactable;

        public override bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public void Init()
        {
            _interactable = true;

            // Clearing the tweener means the exit handler's active-tween check cannot block until
            // the field is assigned again.
            _highlightTweener = null;

            _bubble.SetActive(false);
        }

        public override void Show()
        {
            base.Show();

            RefreshTimely();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            if (UIManager.GetSortingOrder() != UIManager.BaseSortingOrder)
            {
                return;
            }

            _bubble.SetActive(true);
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

            // Leaving while the highlight tween is active keeps the bubble on and skips the second
            // Highlight.
            if (_highlightTweener != null && _highlightTweener.active is true)
            {
                return;
            }

            _bubble.SetActive(false);
            base.Highlight();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable is false)
            {
                return;
            }

            SoundManager.SoundPlay("UI_npc_접촉");
            // The save happens on every interactable click, before the scene check and before this
            // method changes any mission state.
            GameManager.Instance.SaveGame();
            if (SceneManager.GetActiveScene().buildIndex == Constants.Scenes.BEACH_SCENE_INDEX)
            {
                MissionDTO missionData =
                    Array.Find(MissionManager.Data.MissionData.MissionInProgresses, x => x.MessageType == "Beach_haruko");

                // When no such mission is in progress, the click shows only an alert with this
                // key.
                if (missionData == null)
                {
                    UIManager.Alert( "Beach_haruko_5");
                    return;
                }
                else if (missionData is { IsCompleted: false })
                {
                    // Progress 0 or 1 starts the mission. Each of the four dialogs must be passed
                    // before the next one is shown.
                    if (missionData is { Progress: <= 1 })
                    {
                        var dialog1 = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Beach_haruko_3_1"));
                        await dialog1.WaitPassDialog();

                        var dialog2 = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Beach_haruko_3_2"));
                        await dialog2.WaitPassDialog();

                        var dialog3 = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Beach_haruko_3_3"));
                        await dialog3.WaitPassDialog();

                        var dialog4 = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Beach_haruko_3_4"));
                        await dialog4.WaitPassDialog();

                        // Reads the mission definition from ReadOnlyMissionContainer. The code
                        // then awaits the popup, records the start event with chapter, progress
                        // and finish requirement, and calls MissionInvoke with the subject type.
                        ReadOnlyMissionDTO data = ReadOnlyMissionContainer.Get(missionData._missionId, missionData._relatedSubjectId);

                        var tween = MissionManager.ShowMissionPopup(true, "Beach_haruko", out _);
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

                        return;
                    }

                    // Not completed with Progress above 1: one dialog is shown and the mission is
                    // left as it is.
                    var dialog = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Beach_haruko_4_Mission2_1"));
                    await dialog.WaitPassDialog();

                    return;
                }

                // Completed missions reach this point whether or not they are cleared.
                var dialog1_3 = await ScriptViewController.Instance.Showing(ScriptViewController.Instance.Talk("Beach_haruko_4_1"));
                await dialog1_3.WaitPassDialog();

                var tween1_2 = await ScriptViewController.Instance.Showing(MissionManager.ShowSelectableReadyPopup("Fishing_Select_Popup_2", out var popup1, "해루질 하러가기", "돌아가기"));
                await tween1_2.PlayTask();
                // Only a true selection changes the scene; any other result ends the click after
                // the popup.
                if (await popup1.WaitSelect())
                {
                    GameManager.Instance.ChangeScene(Constants.Scenes.FISHING_MIDDLE_BACK_SCENE_INDEX);
                }
            }
        }

        public void RefreshTimely()
        {
            string s;
            // Both values must pass, so chapter 3 with progress 2 falls to the last text even
            // though chapter 3 comes after chapter 2.
            if (StoryManager.Chapter >= 2 && StoryManager.StoryProgress >= 3)
            {
                MissionDTO missionData =
                    Array.Find(MissionManager.Data.MissionData.MissionInProgresses, x => x.MessageType == "Beach_haruko");

                if (missionData != null)
                {
                    // The text depends only on Progress, not on IsCompleted, so a completed
                    // mission at Progress 1 still gets the first text.
                    if (missionData is { Progress: <= 1 })
                    {
                        s = "아저씨께 무슨 일이 있었는지 알아볼까?";
                    }
                    else
                    {
                        s = "할머니가 하천으로 산책을 가셨어!";
                    }
                }
                else
                {
                    s = "아빠한테 할머니 입양하자고 할까?";
                }
            }
            else
            {
                s = "앗! 여긴 어떻게 왔어?\n머문 하천을 살펴보는 중이야!";
            }

            // Fetches InteractBubble from the bubble object on every refresh, so the bubble
            // GameObject must carry that component.
            _bubble.GetComponent<InteractBubble>().Show(s);
        }
    }
}
