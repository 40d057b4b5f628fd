/*
 * Defines a mission hidden from the mission UI that opens Julia's story line. It is offered after
 * the lighthouse cleaning mission is finished, and it plays its opening dialogue as soon as it is
 * activated. Completion waits a second, plays the end dialogue and then defers to the base
 * completion. Nothing in this class starts completion itself.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene.Mission
{
    public class JuilaStart : MissionBase, INoShowInMissionUI
    {
        public MissionSummaryData _summaryData;

        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }

        /// <summary>
        /// Offered only once LightHouseCleaning is finished and while this mission is neither
        /// activated nor finished.
        /// </summary>
        public override bool CanSet => MissionManager.Instance.HasFinished(MissionID.LightHouseCleaning) && !HasActivated && !IsFinished;

        public override bool Activate()
        {
            bool activate = base.Activate();
            if (activate)
            {
                // Play is fire-and-forget, so Activate returns before the one second delay and the
                // start dialogue have run.
                Play().Forget();
            }

            return activate;
        }
        

        public override bool Deactivate()
        {
            bool deactivate = base.Deactivate();
            if (deactivate)
            {
            }

            return deactivate;
        }

        public override async UniTask Play()
        {
            await UniTask.WaitForSeconds(1.0f);
            await DialogueManager.Instance.Play(EventID.Mission_Julia_Start);
        }

        public override async UniTask<bool> Complete()
        {
            await UniTask.WaitForSeconds(1.0f);
            await DialogueManager.Instance.Play(EventID.Mission_Julia_Start_End);
            return await base.Complete();
        }


        public JuilaStart()
        {
            _summaryData = new MissionSummaryData
            {
                Summary = "了解这是怎么了。",
                Detail =
                    "圣诞老人街上有一个不太可能的男孩。\n" +
                    "去了解是怎么回事。\n" +
                    "找到那个男孩。"
            };
        }

        public void ShowStartTip()
        {
        }
    }
}
