/*
 * Runs the shrine visit after the ema is fixed, where Yukari waits at the shrine entrance. The
 * mission becomes settable once the Script_Yukari_New_2 script is complete, and INoShowInMissionUI
 * marks it as kept out of the mission UI. Activate and Deactivate enter and leave the shrine
 * through the camera manager. Play enters the shrine with the flag set to true, opens the door if
 * it is not open, waits, poses Yukari, runs the scene event and then starts completion without
 * waiting for it.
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
    // 에마 수정 후 신사 입구에서 유카리작가 조우
    public class TreasureAfterFixEma : TreasureMission, INoShowInMissionUI
    {
        public MissionSummaryData _summaryData = new MissionSummaryData
        {
            MainText = $"시노노메 마을의 전통 신사에 다시 방문한다.",
            SubText = $"신사가 아름답게 수리되었다고 들었다.",
            Text = $"찾아갈 곳 : 신사",
        };

        public override MissionSummaryData SummaryData => _summaryData;
        
        public override bool CanSet =>
            Script_Yukari_New_2.instance._complete;


        public override bool Activate()
        {
            return InputedCameraManager.instance.EnterObmeliaShrine();
        }

        public override bool Deactivate()
        {
            return InputedCameraManager.instance.ExitObmeliaShrine();
        }

        public override async UniTask Play()
        {
            await InputedCameraManager.instance.EnterObmeliaShrine(true);

            var door = MapManager.instance.map.GetObmeliaShrine().door;

            // Open is called only when the door is not already open, so an open door is not opened
            // again.
            if(door.doorState.Value != DoorState.Open)
                door.Open();

            // Waits 666 ms after the door step before Yukari is fetched and the event starts.
            await UniTask.Delay(666);
            
            var Yukari = ActorManager.instance.GetActor(CharacterID.Yukari, GlobalSpotID.ObmeliaShrine_Entrance);
            Yukari.animation.SetAnimation(ModelDirection.Left, AnimationName.idle, true);
            var eventData = EventManager.instance.eventData;
            eventData.SetCharacterIDs(CharacterID.Yukari);
            eventData.SetEmo(0, CharacterEmotion.Normal);
            eventData.SetEmo(1, CharacterEmotion.Normal);
            eventData.SetEmo(2, CharacterEmotion.Normal);

            await EventManager.instance.StartSceneEvent(CommonSceneEventID.Yukari_Fix_Ema);

            // Completion is started only after the scene event has been awaited, so it follows the
            // dialogue.
            CompleteProcessInMission().Forget();
        }

        public override async UniTask<bool> Complete()
        {
            return true;
        }
    }
}
