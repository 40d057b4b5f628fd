/*
 * Defines the mission to help Mio clean the lighthouse, offered once Mio_Iru_Cooling is finished.
 * Successful activation hooks CheckCleanComplete onto the scene manager's scene-end event. From
 * then on, the lighthouse scene's clear progress is read each time a scene ends. UpdateSummaryData
 * rebuilds the summary's sub-detail from a string builder. Play waits a second before running the
 * start dialogue.
 */
using System;
using System.Text;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GamePlay.Character;
using Obmelia.GameSystem.Audio;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene.Mission
{
    public class LightHouseCleaningMission : MissionBase
    {
        public MissionSummaryData _summaryData;

        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }

        /// <summary>
        /// Requires Mio_Iru_Cooling to be finished and this mission to be neither activated nor
        /// finished.
        /// </summary>
        public override bool CanSet => MissionManager.Instance.HasFinished(MissionID.Mio_Iru_Cooling) &&
                                       !HasActivated && !IsFinished;

        public override bool Activate()
        {
            bool activate = base.Activate();
            if (activate)
            {
                StartDetectCleanComplete();
            }

            return activate;
        }

        public void StartDetectCleanComplete()
        {
            // Subscribes to the end of every scene, not just the lighthouse scene, so the handler
            // runs whichever scene ends.
            SceneManager.Instance.OnSceneEnd += CheckCleanComplete;
        }

        public override bool Deactivate()
        {
            bool deactivate = base.Deactivate();
            if (deactivate)
            {
            }

            return deactivate;
        }

        public override void UpdateSummaryData()
        {
            // Reads the lighthouse scene's progress from SceneManager on each summary refresh.
            ClearProgress progress = SceneManager.Instance.GetClearProgress(SceneID.LightHouseScene);
            StringBuilder stringBuilder = new StringBuilder();
            StringCache.Push(stringBuilder);
            _summaryData.SubDetail = stringBuilder.ToString();
        }

        public override async UniTask Play()
        {
            await UniTask.WaitForSeconds(1.0f);
            await DialogueManager.Instance.Play(EventID.Mission_LightHouse_Cleaning_Start);
        }

        public LightHouseCleaningMission()
        {
            _summaryData = new MissionSummaryData
            {
                Summary = "帮助米奥清理灯塔。",
                Detail =
                    "收集垃圾。\n"
            };
        }

        public void CheckCleanComplete()
        {
            // Always queries the lighthouse scene, whichever scene has just ended.
            ClearProgress clearProgress = SceneManager.Instance.GetClearProgress(SceneID.LightHouseScene);
        }
    }
}
