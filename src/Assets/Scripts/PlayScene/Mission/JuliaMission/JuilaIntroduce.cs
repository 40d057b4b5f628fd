/*
 * Defines a mission hidden from the mission UI. It becomes available once Julia_Start is finished,
 * and it completes when the player enters Julia's spot. Activate subscribes OnSpotEnter to the
 * spot manager's enter event, and Deactivate removes it. TimelyProcess calls the same handler
 * directly with Spot_Julia. When that entry unlocks level 0 of the spot's stored info, the handler
 * does several things. It starts Complete, which waits a second, plays the end dialogue and then
 * runs the base completion. Without waiting for that, it also writes a new spot info record and
 * opens the spot info popup.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GamePlay.Character;
using Obmelia.GameSystem.Audio;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene.Mission
{
    public class JuilaIntroduce : MissionBase, INoShowInMissionUI, ITimelyProcess
    {
        public MissionSummaryData _summaryData;

        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }

        public const MissionID PrevMission = MissionID.Julia_Start;//前置任务
        public const EventID PlayEvent = EventID.Story_Julia_Introduce;

        /// <summary>
        /// Offered only after Julia_Start is finished and while this mission is neither activated
        /// nor finished.
        /// </summary>
        public override bool CanSet => MissionManager.Instance.HasFinished(PrevMission) && !HasActivated && !IsFinished;


        public override bool Activate()
        {
            bool activate = base.Activate();
            // The handler is attached only when base activation succeeds. This matches Deactivate,
            // which detaches it only when base deactivation succeeds.
            if (activate)
            {
                SpotManager.Instance.OnEnter += OnSpotEnter;
            }

            return activate;
        }
        

        public override bool Deactivate()
        {
            bool deactivate = base.Deactivate();
            if (deactivate)
            {
                SpotManager.Instance.OnEnter -= OnSpotEnter;
            }

            return deactivate;
        }

        public override async UniTask Play()
        {
            await UniTask.WaitForSeconds(1.0f);
            await DialogueManager.Instance.Play(PlayEvent);
        }

        public override async UniTask<bool> Complete()
        {
            await UniTask.WaitForSeconds(1.0f);
            await DialogueManager.Instance.Play(EventID.Mission_Julia_Introduce_End);
            return await base.Complete();
        }


        /// <summary>
        /// Runs the spot check as if the player had just entered Julia's spot.
        /// </summary>
        public void TimelyProcess()
        {
            OnSpotEnter(SpotID.Spot_Julia);
        }

        public JuilaIntroduce()
        {
            _summaryData = new MissionSummaryData
            {
                Summary = "对朱莉亚进行基本了解。",
                Detail =
                    "对朱莉亚进行了解。\n" +
                    "了解她都收集了什么东西。\n" +
                    "她的评价是什么。\n" +
                    "这次了解的内容有助于加强她对我的好感。\n"
            };
        }

        public void OnSpotEnter(SpotID spotID)
        {
            // Entries to any other spot are ignored.
            if (spotID == SpotID.Spot_Julia)
            {
                SpotInfoData spotInfo = SpotInfoManager.Instance.GetInfo(SpotID.Spot_Julia);
                if (spotInfo != null)
                {
                    // Nothing further happens if no record exists or if level 0 of the existing
                    // record cannot be unlocked.
                    if (spotInfo.TryUnlockTopLevel(0))
                    {
                        // Complete is not awaited. It returns at its first one second wait, so the
                        // record write and popup below run before the end dialogue plays.
                        Complete();

                        // The new record for this spot carries Julia's name, a Kurisu portrait and
                        // Temp_010 as its dialogue. Level 0 is unlocked on both the top and next
                        // level before the record is written through SpotInfoManager.
                        SpotInfoData spotInfoData = new SpotInfoData()
                        {
                            SpotID = spotID,
                            CharacterID = CharacterID.Kurisu,
                            Portrait = "BSKurisu02_B",
                            Name = "朱莉亚",
                            DialogueID = DialogueID.Temp_010,
                        };
                        spotInfoData.TryUnlockTopLevel(0);
                        spotInfoData.TryUnlockNextLevel(0);

                        SpotInfoManager.Instance.WriteData(spotInfoData);

                        ObmeliaUI.OpenSpotInfoPopUpWindow(SpotID.Spot_Julia);
                    }
                }
            }
        }
    }

}
