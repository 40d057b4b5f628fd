/*
 * Component-based counterpart of MissionBase, with the same ID-driven getters, Init, summary
 * update, Play and Complete defaults. It is attached to a GameObject and makes each subclass
 * supply its own Activate and Deactivate. Init must set the ID before the getters are read.
 */
using Cysharp.Threading.Tasks;
using SheetNames;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public abstract class MonoBehaviourMissionBase : MonoBehaviour, IMission, IInitializable<MissionID>
    {
        public MissionID _id;
        public readonly Sprite _defaultIcon;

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

        /// <summary>
        /// Abstract here, unlike MissionBase, which gives both a default.
        /// </summary>
        public abstract bool Activate();
        public abstract bool Deactivate();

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
