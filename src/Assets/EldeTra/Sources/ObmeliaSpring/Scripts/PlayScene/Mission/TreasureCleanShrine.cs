/*
 * Runs the shrine-cleaning mission, which needs at least one spray bottle and one rag among the
 * player's items. Activate enters the shrine and, only if that succeeds, starts clean-completion
 * detection in the background. Deactivate clears flag and detectingFlag before leaving the shrine.
 * Play deactivates the black panel and makes its color opaque black, sets Natsume up for the event
 * and starts the ShrineClean_2 scene without waiting for it. Complete sends letters from Natsume
 * and Ouma, grants the ShrineClean story and removes the Natsume actor.
 */
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using Obmelia.PlayScene.Mission.Deliver;
using UnityEngine;
using ValvoMex.PlayScene;
using ValvoMex.PlayScene.Dialogue;
using ValvoMex.UI;
using Obmelia.PlayScene.MadFox;
using Obmelia.PlayScene.Mission.Reward;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureCleanShrine : TreasureMission
    {
        public MissionSummaryData _summaryData = new MissionSummaryData
        {
            MainText = $"신사를 청소한다.",
            SubText = $"이모들이 역할을 정해주었습니다.",
            Text = $"찾아갈 곳 : 신사",
        };

        public override MissionSummaryData SummaryData => _summaryData;
        /// <summary>
        /// The two reward slots match the two letters that Complete sends.
        /// </summary>
        public override RewardSlotData[] Rewards => new[]
        {
            new RewardSlotData { RewardID = CharacterID.Natsume.LetterID() },
            new RewardSlotData { RewardID = CharacterID.Ouma.LetterID() },
        };


        public override bool CanSet =>
            PlayerManager.instance.player.data.item.Item[ItemID.SprayBottle].Amount > 0 &&
            PlayerManager.instance.player.data.item.Item[ItemID.Rag].Amount > 0;


        public override bool Activate()
        {
            // Detection starts only after a successful shrine entry; on failure Activate returns
            // false and nothing runs in the background.
            if(InputedCameraManager.instance.EnterObmeliaShrine())
            {
                StartDetectCleanComplete();
                return true;
            }

            return false;
        }

        public void StartDetectCleanComplete()
        {
            DetectCleanComplete().Forget();
        }

        public override bool Deactivate()
        {
            // Both flags are reset, so a later activation starts with flag false and detectingFlag
            // false.
            flag.Value = false;
            detectingFlag.Value = false;
            return InputedCameraManager.instance.ExitObmeliaShrine();
        }

        public override void UpdateSummaryData()
        {
            // When flag is false, the text shows the roles with the shrine as the goal; when it is
            // true, it shows the return to Manoha's house.
            if (flag.Value == false)
            {
                _summaryData.SubText = $"이모들이 역할을 정해주었습니다.\n나츠메네는 어쩐지 신난 것 같습니다.";
                _summaryData.Text = $"찾아갈 곳 : 신사";
            }
            else
            {
                _summaryData.SubText = $"이모들이 역할을 다했다고 합니다.";
                _summaryData.Text = $"돌아갈 곳 : 마노하의 집\n - 돌아가면 마노하는 기숙사로 돌아갑니다.";
            }
        }

        public override async UniTask Play()
        {
            // The panel is deactivated and given an alpha of 1, so it is fully opaque black
            // whenever it is next shown.
            var blackPanel = FindObjectOfType<BlackPanel>();
            blackPanel.gameObject.SetActive(false);
            blackPanel.GetComponent<Image>().color = new Color(0, 0, 0, 1);

            var actor = ActorManager.instance.GetActor(CharacterID.Natsume);

            EventManager.instance.eventData.SetCharacterIDs(CharacterID.Natsume);
            EventManager.instance.eventData.SetPosition(0, CharacterPosition.Right);
            EventManager.instance.eventData.SetPosition(1, CharacterPosition.Left);
            EventManager.instance.eventData.SetEmo(0, CharacterEmotion.Cheerful);
            // Not awaited, so Play returns before the scene event ends.
            EventManager.instance.StartSceneEvent(CommonSceneEventID.ShrineClean_2).Forget();
        }

        public override async UniTask<bool> Complete()
        {
            MailManager.instance.SendMail(CharacterID.Natsume.LetterID());
            MailManager.instance.SendMail(CharacterID.Ouma.LetterID());
            PlayerManager.instance.player.GetStory(StoryID.ShrineClean);
            ActorManager.instance.DeleteActor(CharacterID.Natsume);
            return true;
        }
    }
}
