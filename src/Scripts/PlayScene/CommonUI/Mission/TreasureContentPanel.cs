/*
 * Displays a treasure's name, condition rows and reward slots, drawing its data from the treasure
 * manager instead of the mission manager. Init() prepares two pools and hides the panel, and must
 * run first. Init(MissionID) then works synchronously: it releases the previous rows and slots,
 * shows the panel, and fills it through two local functions that share one summaryData variable.
 * There is no portrait, and ApplyLocalizeData does nothing.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI.Mission
{
    public class TreasureContentPanel : MonoBehaviour, IInitializable, IInitializable<MissionID>, ILocalizable
    {
        [SerializeField]
        public Text _nameText;

        [Space]
        [SerializeField]
        public Transform _conditionItemParent;
        [SerializeField]
        public Transform _conditionItemPoolParent;
        [SerializeField]
        public MissionConditionItem _conditionItemPrefab;

        [Space]
        [SerializeField]
        public GameObject _rewardPanel;
        [SerializeField]
        public Text _rewardText;
        [SerializeField]
        public Transform _rewardSlotParent;
        [SerializeField]
        public Transform _rewardSlotPoolParent;
        [SerializeField]
        public RewardSlot _rewardSlotPrefab;

        /// <summary>
        /// Each Active list records the instances taken from its pool, so the next Init(MissionID)
        /// can hand exactly those back.
        /// </summary>
        public readonly ObjectPool<MissionConditionItem> ConditionItemPool = new ObjectPool<MissionConditionItem>();
        public readonly List<MissionConditionItem> ActiveConditionItems = new List<MissionConditionItem>();
        public readonly ObjectPool<RewardSlot> RewardSlotPool = new ObjectPool<RewardSlot>();
        public readonly List<RewardSlot> ActiveRewardSlots = new List<RewardSlot>();

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // Both pools get the prefab, 8, the pool parent and the active parent.
            ConditionItemPool.AssetInit(this._conditionItemPrefab, 8, this._conditionItemPoolParent, this._conditionItemParent);
            RewardSlotPool.AssetInit(this._rewardSlotPrefab, 8, this._rewardSlotPoolParent, this._rewardSlotParent);

            // Stays hidden until Init(MissionID) activates it.
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// ローカライズデータを適用する
        /// </summary>
        public async UniTask ApplyLocalizeData()
        {
            // TreasureとTravelerはMissionIDからデータを作っているのでApply出来ない。
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(MissionID missionID)
        {
            // Shared by the two local functions below and loaded only by SetConditions.
            MissionSummaryData summaryData = default;

            // ConditionItemsをPoolingして戻す
            foreach (var conditionItem in this.ActiveConditionItems)
            {
                // Every active row is released before the list is cleared, so the pool regains all
                // of them.
                this.ConditionItemPool.ReleaseObject(conditionItem);
            }
            this.ActiveConditionItems.Clear();
            // RewardSlotsをPoolingして戻す
            foreach (var rewardSlot in this.ActiveRewardSlots)
            {
                this.RewardSlotPool.ReleaseObject(rewardSlot);
            }
            this.ActiveRewardSlots.Clear();

            // Shown after the old content is released and before the new content is built.
            this.gameObject.SetActive(true);

            // The order matters: SetRewards reads summaryData, which only SetConditions assigns;
            // reversed, SetRewards would read the default value.
            SetConditions();
            SetRewards();

            // LocalizeData
            this.ApplyLocalizeData().Forget();

            void SetConditions()
            {
                // Data
                summaryData = MissionViewer.TreasureManager.GetSummaryData(missionID);
                // The name is taken from the same summary that supplies the conditions.
                this._nameText.text = summaryData.GetName();
                // ConditionItems
                foreach (var condition in summaryData._conditions)
                {
                    MissionConditionItem conditionItem = this.ConditionItemPool.GetObject();

                    // Condition text and icon come through getters on each condition rather than
                    // from fields.
                    conditionItem.SetText(condition.GetConditionText());
                    conditionItem.SetIcon(condition.GetKind());

                    this.ActiveConditionItems.Add(conditionItem);
                }
            }

            void SetRewards()
            {
                // Reward
                if (summaryData.GetRewards().Length < 1)
                {
                    // Zero rewards hide the reward area entirely.
                    this._rewardPanel.SetActive(false);
                }
                else
                {
                    this._rewardPanel.SetActive(true);
                    // RewardSlot
                    var rewards = summaryData.GetRewards();
                    // One pooled slot per reward, in array order.
                    for (int i = 0; i < rewards.Length; i++)
                    {
                        RewardSlot rewardSlot = this.RewardSlotPool.GetObject();

                        rewardSlot.SetReward(rewards[i]);

                        this.ActiveRewardSlots.Add(rewardSlot);
                    }
                }
            }
        }
    }
}
