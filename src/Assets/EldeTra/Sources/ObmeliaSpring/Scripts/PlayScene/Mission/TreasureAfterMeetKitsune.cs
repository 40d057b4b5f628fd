/*
 * Sets up a spring stroll with Fumio and Rinko after meeting the kitsune. It can be set only when
 * both the Script_Fumio22 and Script_RinkoKitsune3 scripts are complete and the map's current time
 * is Spring. Activate enters Street1 through the camera manager, and Deactivate always returns
 * true. Play enters Street1, adds four spots to their own first-enter spawn collections, starts a
 * black fade, waits half a second and then starts completion without awaiting it.
 */
using System;
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using Obmelia.PlayScene.Mission.Deliver;
using UnityEngine;
using DG.Tweening;
using ValvoMex.PlayScene;
using ValvoMex.PlayScene.Dialogue;
using ValvoMex.UI;
using UnityEngine.EventSystems;
using Obmelia.PlayScene.Global;
using Obmelia.PlayScene.Mission.Reward;
using Obmelia.ProcessManager;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureAfterMeetKitsune : TreasureMission, ITimelyProcess
    {
        public MissionSummaryData _summaryData = new MissionSummaryData
        {
            MainText = $"후미오, 린코와 봄의 풍경을 둘러본다.",
            SubText = $"심술 꾸러기 여우들과 만났다...",
            Text = $"찾아갈 곳 : 동물원, 카페 테라스",
        };

        public override MissionSummaryData SummaryData => _summaryData;
        
        public override bool CanSet =>
            Script_Fumio22.instance._complete &&
            Script_RinkoKitsune3.instance._complete &&
            MapManager.instance.map.CurTime == TimeID.Spring;


        public override bool Activate()
        {
            return InputedCameraManager.instance.EnterStreet1();
        }

        public override bool Deactivate()
        {
            return true;
        }

        /// <summary>
        /// Only Spring rewrites the destination text; at any other time the summary keeps whatever
        /// it last held.
        /// </summary>
        public override void UpdateSummaryData()
        {
            switch (ValvoMex.PlayScene.TimeManager.instance.curTimeID)
            {
                case TimeID.Spring:
                    _summaryData.Text = $"찾아갈 곳 : 동물원, 카페 테라스";
                    break;
            }
        }

        public override async UniTask Play()
        {
            await InputedCameraManager.instance.EnterStreet1(true);

            // Each spot adds its own ID to its spawnSpotWhenFirstEnter collection, covering both
            // crossroads-to-zoo spots and both lake-to-wood spots.
            MapManager.instance.map.GetSpot(SpotID.CrossroadsToZoo).spawnSpotWhenFirstEnter.Add(SpotID.CrossroadsToZoo);
            MapManager.instance.map.GetSpot(SpotID.CrossroadsToZoo_Bottom).spawnSpotWhenFirstEnter.Add(SpotID.CrossroadsToZoo_Bottom);
            
            MapManager.instance.map.GetSpot(SpotID.LakeToWood_Bottom).spawnSpotWhenFirstEnter.Add(SpotID.LakeToWood_Bottom);
            MapManager.instance.map.GetSpot(SpotID.LakeToWood_Up).spawnSpotWhenFirstEnter.Add(SpotID.LakeToWood_Up);
            
            Initiate.Fade("TreasureAfterMeetKitsune", Color.black, 1.0f);

            // Waits 500 ms after starting the fade before completion begins.
            await UniTask.Delay(500);

            CompleteProcessInMission().Forget();
        }

        public override async UniTask<bool> Complete()
        {
            return true;
        }


        /// <summary>
        /// Acts only in Spring, handing that time to IllustrationGalleryMission.
        /// </summary>
        public void TimelyProcess()
        {
            switch (ValvoMex.PlayScene.TimeManager.instance.curTimeID)
            {
                case TimeID.Spring:
                    IllustrationGalleryMission(TimeID.Spring);
                    break;
            }
        }
        
        void IllustrationGalleryMission(TimeID timeID)
        {
            
        }
        
        void OnStartSpot(SpotID spotID)
        {
            switch (spotID)
            {
            }
        }
    }
}
