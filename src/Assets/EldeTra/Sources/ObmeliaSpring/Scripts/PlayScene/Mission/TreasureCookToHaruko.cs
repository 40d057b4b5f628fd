/*
 * Runs the cooking of ratatouille for Haruko. CanSet needs favor of at least 50, a Haruko meeting,
 * an openable illustration, a Cook_To_Haruko mission whose recipe list holds a ratatouille recipe,
 * and RandomUIOill allowing that recipe. Activate enters the living room and starts completion
 * detection only on success, and Deactivate resets both flags. Play runs the cooking skip step,
 * then starts a branch whose start task spends a green hot pepper, adds a ratatouille and plays
 * the cooking sequence.
 */
using System;
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using Obmelia.PlayScene.Mission.Deliver;
using ValvoMex.PlayScene;
using ValvoMex.PlayScene.Dialogue;
using ValvoMex.UI;
using Obmelia.PlayScene.Illustration;
using Obmelia.PlayScene.Mission.Reward;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureCookToHaruko : TreasureMission
    {
        public MissionSummaryData _summaryData = new MissionSummaryData
        {
            MainText = $"라타투이를 조리해보자.",
            SubText = $"하루코가 레시피를 알려줬지.",
            Text = $"찾아갈 곳 : 마노하의 집 주방",
        };

        public override MissionSummaryData SummaryData => _summaryData;

        public const ItemID NeedItem = ItemID.Ratatouille;
        public const int NeedAmount = 1;

        /// <summary>
        /// The conditions short-circuit from left to right. The { } patterns on _recipes and on the
        /// Find result return false when either one is null, so CanCook only ever receives a found
        /// recipe.
        /// </summary>
        public override bool CanSet =>
            heroine.CurFavor >= 50 &&
            RandomAction.MeetHaruko &&
            ManoIllustMissionCompleteData.instance.CanOpen(
                MissionConst.Cook_To_Haruko_IllustName) &&
            MissionTable.instance.GetMission(MissionID.Cook_To_Haruko) is Cook_To_Haruko {_recipes: { }} missionTable &&
            missionTable._recipes.Find(v=>v.targetItemID == ItemID.Ratatouille) is { } recipeData &&
            RandomUIOill.CanCook(recipeData);

        public override bool Activate()
        {
            if(InputedCameraManager.instance.EnterLivingRoom())
            {
                StartDetectComplete();
                return true;
            }

            return false;
        }

        public void StartDetectComplete()
        {
            DetectComplete().Forget();
        }

        public override bool Deactivate()
        {
            flag.Value = false;
            detectingFlag.Value = false;
            return InputedCameraManager.instance.ExitLivingRoom();
        }

        public override void UpdateSummaryData()
        {
            if (flag.Value == false)
            {
                _summaryData.MainText = $"라타투이를 조리해보자.";
                _summaryData.SubText = $"하루코가 레시피를 알려줬지.";
                // The pepper count is read each time the summary updates; with no peppers the line
                // ends in >0/1개.
                _summaryData.Text =
                    $"찾아갈 곳 : 마노하의 집 주방\n - 식재료 : 청양고추 >{ItemManager.instance.item.Item[ItemID.GreenHotPepper].Amount}/1개";
            }
            else
            {
                _summaryData.MainText = $"하루코에게 라타투이를 선물하자.";
                _summaryData.SubText = $"하루코에게 라타투이를 보여주면 좋아하겠지?";
                _summaryData.Text = $"돌아갈 곳 : 하루코 가게";
            }
        }

        public override async UniTask Play()
        {
            await PlayCookingSkipBefore(
                MissionConst.SkipPatternCookSafety1,
                MissionConst.SkipPatternCookSafety2,
                MissionConst.SkipPatternCookSafety3);
            
           
            
            // The branch uses the first safety skip pattern and is not awaited, so Play returns
            // right after starting it.
            new ValvoMex.PlayScene.Dialogue.Branch(MissionConst.SkipPatternCookSafety1)
                .SetStartTask(OnStart)
                .Play().Forget();
            return;

            // Runs as the branch's start task. It changes item amounts directly; for example, 1
            // pepper and 0 ratatouille become 0 and 1.
            void OnStart()
            {
                ItemManager.instance.item.Item[ItemID.GreenHotPepper].Amount -= 1;
                ItemManager.instance.item.Item[NeedItem].Amount += NeedAmount;

                CookHelper.CookingData cookingData =
                    CookHelper.instance.MakeCookingData(ManoIllustMissionCompleteData.instance.satisfy);
                // The callback is attached after the data is built, so running it calls
                // SatisfyManager's cooking-sequence event.
                cookingData._event = () => SatisfyManager.instance.EventCookingSequenceUIData();

                CookingSequenceUI.instance.Play(ItemID.Ratatouille, cookingData);
            }
        }

        public override async UniTask<bool> Complete()
        {
            return true;
        }
    }
}
