/*
 * Defines a Mio heroine mission in which the player must hold 13 wooden arrows. Progress is
 * tracked in a NeedItemData record holding the item, the target count, a cached current count and
 * a reward. Activation rebuilds that record, subscribes OnItemChanged to inventory changes and
 * checks the current count at once, so arrows already held can finish the mission immediately.
 * Each arrow change refreshes the cached count. Reaching the target plays the completion talk and
 * unsubscribes; otherwise the summary shows "have / need" and Mio may say a waiting line. The
 * completion talk ends by asking MissionManager to complete this mission.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GamePlay.Character;
using Obmelia.GameSystem.DataInterface;
using Obmelia.GameSystem.Setting;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public class MioFindRabbit2Mission : MissionBase, IHeroineMission, IHaveCompleteObject
    {
        public MissionSummaryData _summaryData;
        /// <summary>
        /// Filled in the constructor and rebuilt with the same values on each activation, so the
        /// summary can show progress even before activation.
        /// </summary>
        public HeroineNeedItemMission.NeedItemData _needItemData;

        public override Sprite TabIcon => "AchiItem_Kinomoto".LoadAsset<Sprite>();

        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }

        /// <summary>
        /// A new reward array is built on every read.
        /// </summary>
        public override RewardSlotData[] Rewards => new RewardSlotData[]
        {
            new RewardSlotData(ItemID.WoodenStickBow, 1),
            new RewardSlotData(ItemID.WoodenArrow, 7),
        };

        public string MissionName => "米奥的小需求";

        public CharacterID CharacterID => CharacterID.Mio;

        public int IncreaseFavor => 10;

        public const EventID EndEvent = EventID.Mission_Mio_Find_Rabbit_3;
        public const MissionID PrevMission = MissionID.Mio_Find_Rabbit_1;


        public override string HalfBody
        {
            get { return Prefab_Path + "BSMiko06"; }
        }

        /// <summary>
        /// Unlike the Julia missions, IsFinished is not checked. The only conditions are that
        /// Mio_Find_Rabbit_1 is finished and this mission is not activated.
        /// </summary>
        public override bool CanSet
            => MissionManager.Instance.HasFinished(PrevMission) && !HasActivated;


        public override bool Activate()
        {
            bool activate = base.Activate();
            if (activate)
            {
                StartDetectItemComplete();
            }

            return activate;
        }

        public void StartDetectItemComplete()
        {
            _needItemData = new HeroineNeedItemMission.NeedItemData();
            _needItemData.ItemID = ItemID.WoodenArrow;
            _needItemData.NeedCount = 13;
            _needItemData.RewardItemID = ItemID.STGLight;
            _needItemData.RewardItemCount = 50;
            // The handler is attached before the count check, so RefreshItemCache can detach it
            // again when enough arrows are already held.
            Inventory.Instance.OnItemChanged += OnItemChanged;

            RefreshItemCache(ref _needItemData);
        }

        public override bool Deactivate()
        {
            bool deactivate = base.Deactivate();
            if (deactivate)
            {
                // Stops arrow tracking when the base class accepts the deactivation.
                Inventory.Instance.OnItemChanged -= OnItemChanged;
            }

            return deactivate;
        }

        public override void UpdateSummaryData()
        {
            HeroineNeedItemMission.NeedItemData needItemData = _needItemData;
            if (needItemData != null)
            {
                // For example, 8 arrows cached against 13 needed gives the sub-detail "8 / 13".
                _summaryData.SubDetail = needItemData.ItemCache + " / " + needItemData.NeedCount;
            }
        }

        public override async UniTask Play()
        {
            await UniTask.WaitForSeconds(1.0f);
        }

        public override async UniTask<bool> Complete()
        {
            // The arrow record is passed to MissionManager, first to DeActivate and then to
            // Enqueue, before the base completion runs.
            MissionManager.Instance.DeActivate(_needItemData);
            MissionManager.Instance.Enqueue(_needItemData);
            return await base.Complete();
        }

        public MioFindRabbit2Mission()
        {
            _summaryData = new MissionSummaryData
            {
                Summary = "米奥有东西要递⽆，帮助他完成拿箭的⼯作。",
                Detail = "去捡箭并送给⽶奥。\n" + "\n" + "『 附加任务 』\n" + "\n" + "在外界，除了魔物，还有好多铺着地毯的治愈的花草地，以及\n" +
                         "花草地有没有一个朋友在和你说话。",
            };

            _needItemData = new HeroineNeedItemMission.NeedItemData();
            _needItemData.ItemID = ItemID.WoodenArrow;
            _needItemData.NeedCount = 13;
            _needItemData.RewardItemID = ItemID.STGLight;
            _needItemData.RewardItemCount = 50;
        }


        public void OnItemChanged(ItemID itemID)
        {
            // Changes to other items are ignored. The count is reread from the inventory rather
            // than adjusted, so both gains and losses of arrows are reflected.
            if (itemID == _needItemData.ItemID)
            {
                _needItemData.ItemCache = Inventory.Instance.GetItemCountByID(_needItemData.ItemID);
                // For example, 13 or more arrows starts the completion talk, while 12 arrows
                // updates the summary to "12 / 13" and schedules a waiting line.
                if (_needItemData.ItemCache >= _needItemData.NeedCount)
                {
                    PlayCompleteTalk().Forget();
                    // Detaching here keeps later arrow changes from starting the completion talk
                    // again.
                    Inventory.Instance.OnItemChanged -= OnItemChanged;
                }
                else
                {
                    UpdateSummaryData();

                    // After one second, the line is shown only if no dialogue is playing and the
                    // mission has not completed, so it cannot overlap the completion talk. Its
                    // dialogue comes from the MioDialogueID config value.
                    async UniTask ShowWaitingTalk()
                    {
                        await UniTask.WaitForSeconds(1);
                        if (!DialogueManager.Instance.IsPlaying() && !HasComplete)
                        {
                            DialogueID dialogueID =
                                (DialogueID)ConfigManager.Instance.GetSingleValue(ConfigID.MioDialogueID);
                            CharacterUIManager.Instance.CreateTalk(CharacterID, GameData.GetDialogue(dialogueID),
                                5f);
                        }
                    }

                    ShowWaitingTalk().Forget();
                }

                // Listeners are notified on every arrow change, whether or not the target was
                // reached.
                OnTextChange?.Invoke();
            }
        }


        /// <summary>
        /// Performs the same target check as OnItemChanged but once, at activation. It does not
        /// update the summary or show a waiting line, and a null record is skipped.
        /// </summary>
        public void RefreshItemCache(ref HeroineNeedItemMission.NeedItemData needItemData)
        {
            if (needItemData != null)
            {
                int iHave = Inventory.Instance.GetItemCountByID(needItemData.ItemID);
                needItemData.ItemCache = iHave;
                if (iHave >= needItemData.NeedCount)
                {
                    PlayCompleteTalk().Forget();
                    Inventory.Instance.OnItemChanged -= OnItemChanged;
                }
            }
        }

        /// <summary>
        /// Waits a second, shows Mio smiling, plays the completion dialogue and waits another
        /// second. It then starts this mission's completion by _id without awaiting it.
        /// </summary>
        public async UniTask PlayCompleteTalk()
        {
            await UniTask.WaitForSeconds(1);
            MySelf.CharacterUIManager.CreateCharacterProtrait(CharacterID, EmotionID.StandardSmile);
            await DialogueManager.Instance.Play(EventID.Mission_Mio_Find_Rabbit_2_Complete);
            await UniTask.WaitForSeconds(1);
            MissionManager.Instance.CompleteMission(_id).Forget();
        }
    }
}
