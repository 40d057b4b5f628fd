using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using m829;
using System;
using m829.m002;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public class FarmHandler : MonoBehaviourSingleton<FarmHandler>, IInitializable, ISubscriber, IPlayDataApply
    {
        [UnityEngine.SerializeField]
        public SerializedDictionary<FarmID, Farm> _farms;
        public readonly System.Collections.Generic.List<RandomData<int>> CropAmountRandomDatas;
        public static int _remainFarm;
        #region Crop Response
        public const int NeedVitality = 5;
        #endregion
        public System.Collections.Generic.List<RandomData<ItemID>> CropSeedRandoDatas
        {
            get => null;
        }

        public int GetCropAmount => 0;


        #region Farm Expand

        public static int RemainFarm
        {
            get => _remainFarm;
            set => _remainFarm = value;
        }
        public int NeedGoldToExpand => 0;

        #endregion
        
        public void Init()
        { }

        #region ISubscriber Interface
        public void SubscribeObserver()
        { }
        #endregion
        
        #region IPlayDataApply Interface
        public void ApplyPlayData()
        { }
        #endregion
        
        public Sprite GetFarmSprite(FarmID farmID) => null;

        #region Farm Interact

        public bool ExpandFarm()
            => ExpandFarm(FarmID.None);
        public bool ExpandFarm(FarmID farmID)
        {
            return default;
        }

        public bool Interact(FarmID farmID)
        {
            return default;
        }
        
        public void SeedCrop(FarmID farmID)
        { }

        #endregion
        
        
        
        #region Process Farm

        public void TimelyGrowProcess()
        { }
        public void DailyGrowProcess()
        { }

        #endregion
        
        public void SetFarmState(FarmID farmID, FarmState state)
        { }

        #region Callback

        public void OnTimeChanged(TimeID timeID)
        => TimelyGrowProcess();

        public void OnMissionChanged(MissionID missionID)
        => TimelyGrowProcess();

        #endregion
    }
}
