/*
 * Shared base for missions that are not components. Init stores the mission ID, and the icon,
 * rewards, half-body and DTO getters all derive from that stored ID on each read, so Init must run
 * before any of them. The defaults leave CanSet false and Activate true, hand Play to MissionFlow,
 * and have Complete report true.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using SheetNames;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public abstract partial class MissionBase : IMission, IInitializable<MissionID>
    {
        public MissionID _id;

        //Getter
        public virtual Sprite TabIcon => _id.GetModel().TabIcon;
        public virtual RewardSlotData[] Rewards => MissionDTO.GetRewards(_id);
        public virtual string HalfBody => MissionDTO.GetHalfBody(_id);
        public virtual bool CanSet => false;

        //Capture
        public MissionDTO MissionDTO => new(_id);
        public abstract MissionSummaryData SummaryData { get; }

        public virtual void Init(MissionID id)
        {
            _id = id;
        }

        public virtual bool Activate() => true;

        /// <summary>
        /// Shows a toast telling the player where to go, removed after a two-second delay; the
        /// toast is not awaited and the method reports false.
        /// </summary>
        public virtual bool Deactivate()
        {
            GPM.View.ViewHelper.TryOpenToast
            (
                titleText: _id.GetModel().MissionDirectionText,
                messageText: TextDatabase.GetText(TextID.MissionTabView_GoToPandit),
                removeProtocols: new System.Collections.Generic.List<UniTask>() { UniTask.Delay(TimeSpan.FromSeconds(2.0f)) }
            ).Forget();

            return false;
        }

        /// <summary>
        /// The stored SummaryText is used as the lookup key and is replaced by the text it resolves
        /// to.
        /// </summary>
        public virtual void UpdateSummaryData()
        {
            SummaryData.SummaryText = TextDatabase.GetText(SummaryData.SummaryText);
            SummaryData.ImageSprite = TabIcon;
        }


        public virtual UniTask Play() => MissionFlow.Play(_id);


        public virtual async UniTask<bool> Complete()
        {
            return true;
        }
    }
}
