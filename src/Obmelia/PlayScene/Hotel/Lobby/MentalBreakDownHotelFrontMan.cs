/*
 * Variant of the lobby front man that shares the A040 bubble rule and hover behavior. A click
 * always starts the sector unlock UI for A040, without checking the mission state. Before awaiting
 * that UI, it marks every mental-break dish washer data entry as exposed with a forced
 * notification. Besides the timely timer and the tutorial callback, the bubble is also refreshed
 * when MissionManager reports a key update for A040. That handler is attached in Init and detached
 * in OnDisable.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public partial class MentalBreakDownHotelFrontMan : SpotObject, IInitializable, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Cache
        [SerializeField] public GameObject _bubble;
        #endregion

        #region Field
        public bool _interactable;
        public override bool Interactable
        {
            // Interactable is true only when the flag is set and the bubble is active; an inactive
            // bubble blocks hover and click.
            get => _interactable && _bubble.activeSelf;
            set => _interactable = value;
        }

        public MissionDTO MissionData => TodayTownMission.GetCurMission(MissionID.A040);
        #endregion

        #region Init
        public void Init()
        {
            TimelyTimer.AddObserver(this);
            PlayDataProxy.Instance.TutorialStageState.AddCallback(value =>
            {
                _bubble.SetActive(value == TutorialStageState.Complete);
            });

            // Attached once per Init; OnDisable removes it.
            MissionManager.Instance.UpdateMissionKeyAction += UpdateBubble;
        }
        #endregion

        #region Show & Hide
        public override void Show()
        {
            base.Show();
            RefreshTimely();
        }
        #endregion

        #region EventHandler
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable)
                return;

            SoundManager.Inst.Play("SFX/Object/sfx_com_object_equip_01");
            Material.SetFloat("_FlashAmount", 0.25f);
            ShowTooltip();
        }

        public void OnPointerExit(PointerEventData eventData)
        {

            if (!Interactable)
                return;

            Material.SetFloat("_FlashAmount", 0f);
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable)
                return;

            // The unlock task is started before the exposure loop, and the loop runs whatever the
            // mission state is.
            UniTask task = HotelDidUI.UnlockSector(MissionData);
            foreach (var data in PlayDataProxy.Instance.MentalBreakDishWasherData)
            {
                data.Exposure.UpdateValue();
                // A forced notify reaches subscribers even when Exposure is already true.
                data.Exposure.SetValueAndForceNotify(true);
            }

            // The flash is cleared before the await, so it is not left on during the unlock UI.
            Material.SetFloat("_FlashAmount", 0f);
            await task;
            RefreshTimely();
        }

        /// <summary>
        /// Updates for any mission other than A040 are ignored; the new state in the tuple is not
        /// read, and RefreshTimely looks up the mission again.
        /// </summary>
        public void UpdateBubble((MissionID missionID, MissionState missionState) tuple)
        {
            if (tuple.missionID == MissionID.A040)
                RefreshTimely();
        }
        #endregion

        #region Method
        public void RefreshTimely()
        {
            _bubble.SetActive(
                MissionData.MissionState == MissionState.Activated || MissionData.MissionState == MissionState.Running);
        }
        #endregion

        #region Clear

        /// <summary>
        /// Balances the += in Init, so a disabled front man no longer receives mission key updates.
        /// </summary>
        public void OnDisable()
        {
            MissionManager.Instance.UpdateMissionKeyAction -= UpdateBubble;
        }
        #endregion
    }
}
