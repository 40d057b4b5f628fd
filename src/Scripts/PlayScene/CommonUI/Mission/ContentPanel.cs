/*
 * Displays one mission's details: its name, condition rows, reward slots and an animated half-body
 * portrait. Init() prepares the two pools and hides the panel, and must run before
 * Init(MissionID), which draws from those pools. Init(MissionID) queues three DOTween callbacks
 * that run in order. The first returns the previous rows and slots to their pools and shows the
 * panel. The second fills the panel from the mission's summary data and stores it in a shared
 * local. The third slides the old portrait out, the new one in, and reapplies condition text
 * through ApplyLocalizeData, which reads the mission ID kept on the portrait.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI.Mission
{
    public class ContentPanel : MonoBehaviour, IInitializable, IInitializable<MissionID>, ILocalizable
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

        [Space]
        [SerializeField]
        public Transform _halfBodyParent;

        /// <summary>
        /// Each pool is paired with an Active list that records the instances taken out, so the
        /// next Init(MissionID) can release exactly those.
        /// </summary>
        public readonly ObjectPool<MissionConditionItem> ConditionItemPool = new ObjectPool<MissionConditionItem>();
        public readonly List<MissionConditionItem> ActiveConditionItems = new List<MissionConditionItem>();
        public readonly ObjectPool<RewardSlot> RewardSlotPool = new ObjectPool<RewardSlot>();
        public readonly List<RewardSlot> ActiveRewardSlots = new List<RewardSlot>();
        /// <summary>
        /// The portrait now on screen, or null; it also carries the mission ID that
        /// ApplyLocalizeData uses.
        /// </summary>
        public HalfBodyBase _halfBody;
        /// <summary>
        /// True from the moment a new portrait is chosen until its slide-in tween finishes,
        /// including the slide-out of the old one.
        /// </summary>
        public bool _isSettingHalfBody;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // Both pools get the prefab, 8, the pool parent and the active parent, so rows and
            // slots are reused rather than created for each mission.
            ConditionItemPool.AssetInit(this._conditionItemPrefab, 8, this._conditionItemPoolParent, this._conditionItemParent);
            RewardSlotPool.AssetInit(this._rewardSlotPrefab, 8, this._rewardSlotPoolParent, this._rewardSlotParent);

            // Stays hidden until Init(MissionID) turns it on in its first callback.
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// ローカライズデータを適用する
        /// </summary>
        public async UniTask ApplyLocalizeData()
        {
            // Without a portrait there is no mission ID to localize from, so the rows keep their
            // current text.
            if (this._halfBody == null)
            {
                return;
            }

            // The portrait stores the ID as an int (see the assignment in Init(MissionID)), so it
            // is cast back here.
            MissionID missionID = (MissionID)this._halfBody._missionID;
            foreach (var conditionItem in this.ActiveConditionItems)
            {
                conditionItem.SetText(missionID);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(MissionID missionID)
        {
            // Declared outside the lambdas so the third callback can read the _kind that the
            // second callback loaded.
            MissionSummaryData summaryData = default;

            // The steps run when DOTween plays the sequence, not inside this call, so the panel is
            // still unfilled when Init returns.
            DOTween.Sequence()
                .AppendCallback(() =>
                {
                    // ConditionItemsをPoolingして戻す
                    foreach (var conditionItem in this.ActiveConditionItems)
                    {
                        // Every active row goes back to the pool before the list is cleared;
                        // clearing first would leave those instances out of the pool for good.
                        this.ConditionItemPool.ReleaseObject(conditionItem);
                    }
                    this.ActiveConditionItems.Clear();
                    // RewardSlotsをPoolingして戻す
                    foreach (var rewardSlot in this.ActiveRewardSlots)
                    {
                        this.RewardSlotPool.ReleaseObject(rewardSlot);
                    }
                    this.ActiveRewardSlots.Clear();

                    // The panel is shown only after the old content is released, so the previous
                    // mission's rows are never visible under the new name.
                    this.gameObject.SetActive(true);
                })
                .AppendCallback(() =>
                {
                    // Data
                    summaryData = MissionViewer.MissionManager.GetSummaryData(missionID);
                    this._nameText.text = summaryData.GetName();
                    // ConditionItems
                    foreach (var condition in summaryData._conditions)
                    {
                        // One pooled row per condition; a mission with three conditions leaves
                        // three entries in ActiveConditionItems.
                        MissionConditionItem conditionItem = this.ConditionItemPool.GetObject();

                        conditionItem.SetText(condition.Condition);
                        conditionItem.SetIcon(condition._kind);

                        this.ActiveConditionItems.Add(conditionItem);
                    }

                    // Reward
                    if (summaryData._rewards.Count < 1)
                    {
                        // A mission with no rewards hides the whole reward area instead of showing
                        // an empty one.
                        this._rewardPanel.SetActive(false);
                    }
                    else
                    {
                        this._rewardPanel.SetActive(true);
                        // RewardSlot
                        foreach (MissionReward reward in summaryData._rewards)
                        {
                            RewardSlot rewardSlot = this.RewardSlotPool.GetObject();

                            rewardSlot.SetReward(reward);

                            this.ActiveRewardSlots.Add(rewardSlot);
                        }
                    }
                })
                .AppendCallback(async () =>
                {
                    // HalfBody
                    if (HalfBodyBase.TryGet(missionID, out HalfBodyBase halfBodyPrefab))
                    {
                        // This async lambda is passed as a plain callback, so the sequence does
                        // not wait for its awaits; the flag is the only sign that a swap is still
                        // running.
                        this._isSettingHalfBody = true;

                        if (this._halfBody != null)
                        {
                            // The old portrait slides to x = -1900 over 1 second and is returned
                            // to its pool only after that tween ends.
                            await this._halfBody._panel.DOAnchorPosX(-1900, 1).ToUniTask();

                            PoolAccessor<HalfBodyBase>.ReleaseObject(this._halfBody);
                            this._halfBody = null;
                        }

                        await UniTask.WaitUntil(() => this._halfBody == null);

                        // A pooled portrait can still hold another prefab's values, so the sprite,
                        // size and pivot are copied over from the chosen prefab.
                        this._halfBody = PoolAccessor<HalfBodyBase>.GetObject(halfBodyPrefab, this._halfBodyParent);

                        this._halfBody._missionID = (int)missionID;
                        this._halfBody._image.sprite = halfBodyPrefab._image.sprite;
                        this._halfBody._panel.sizeDelta = halfBodyPrefab._panel.sizeDelta;
                        this._halfBody._panel.pivot = halfBodyPrefab._panel.pivot;
                        // 姿勢
                        if (halfBodyPrefab._useIconPosture)
                        {
                            // Copies the transform of the icon for this mission's kind;
                            // summaryData holds that kind only because the second callback already
                            // ran.
                            RectTransform iconRect = summaryData._kind.GetIconPrefab()._rectTransform;
                            this._halfBody._panel.localScale = iconRect.localScale;
                            this._halfBody._panel.localEulerAngles = iconRect.localEulerAngles;
                            this._halfBody._panel.anchoredPosition = iconRect.anchoredPosition;
                            this._halfBody._panel.anchorMin = iconRect.anchorMin;
                            this._halfBody._panel.anchorMax = iconRect.anchorMax;
                            this._halfBody._panel.pivot = iconRect.pivot;
                        }
                        else
                        {
                            // Otherwise the prefab's own scale, rotation, position and anchors are
                            // used.
                            this._halfBody._panel.localScale = halfBodyPrefab._panel.localScale;
                            this._halfBody._panel.localEulerAngles = halfBodyPrefab._panel.localEulerAngles;
                            this._halfBody._panel.anchoredPosition = halfBodyPrefab._panel.anchoredPosition;
                            this._halfBody._panel.anchorMin = halfBodyPrefab._panel.anchorMin;
                            this._halfBody._panel.anchorMax = halfBodyPrefab._panel.anchorMax;
                            this._halfBody._panel.pivot = halfBodyPrefab._panel.pivot;
                        }

                        // The attached half-body object is made the last sibling under
                        // _halfBodyParent, so it draws over the earlier UI siblings.
                        this._halfBody._halfBodyObject = PoolAccessor<HalfBodyObject>.GetObject(halfBodyPrefab._halfBodyObjectPrefab, this._halfBodyParent);
                        this._halfBody._halfBodyObject.transform.SetAsLastSibling();

                        // The new portrait slides in to x = 35.81 over 1 second before the flag
                        // clears.
                        await this._halfBody._panel.DOAnchorPosX(35.81f, 1).ToUniTask();

                        this._isSettingHalfBody = false;
                    }

                    // LocalizeData
                    await this.ApplyLocalizeData();
                });
        }
    }
}
