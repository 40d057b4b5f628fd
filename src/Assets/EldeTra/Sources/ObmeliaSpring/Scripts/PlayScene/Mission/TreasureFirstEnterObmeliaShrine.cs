/*
 * Runs the first visit to the shrine grounds. It is available outside winter once the Natsume TV
 * or Taiko dialogue script and the Ema start script are complete, and only while the Yukari_New_2
 * script is not complete. Activate enters the shrine and, on success, subscribes TimelyProcess
 * under its own name. Deactivate unsubscribes by that name and leaves the shrine. Play resets
 * Ema's scale, enters the shrine and shows the area search with only the chamber marked. Each
 * TimelyProcess call ends the mission once the player can move and stands at the shrine entrance.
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
using Obmelia.GameTime;
using UnityEngine.EventSystems;
using Obmelia.PlayScene.Global;
using Obmelia.PlayScene.Mission.Reward;
using Obmelia.ProcessManager;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureFirstEnterObmeliaShrine : TreasureMission, ITimelyProcess
    {
        public MissionSummaryData _summaryData = new MissionSummaryData
        {
            MainText = $"이나리 신사의 경내를 둘러본다.",
            SubText = $"학교에서 쫓겨난 에마...",
            Text = $"찾아갈 곳 : 신사",
        };

        public override MissionSummaryData SummaryData => _summaryData;

        /// <summary>
        /// The Yukari_New_2 condition is the opposite of the one TreasureAfterFixEma needs, so the
        /// two missions are never both settable through it.
        /// </summary>
        public override bool CanSet =>
            GameTimeManager.instance.time.CurTimeID != TimeID.Winter &&
            (Script_Natsume_TV.instance._complete || Script_Normal_Dialogue_Taiko.instance._complete) &&
            Script_Ema_Start.instance._complete &&
            !Script_Yukari_New_2.instance._complete;


        public override bool Activate()
        {
            if(InputedCameraManager.instance.EnterObmeliaShrine())
            {
                // The key nameof(TimelyProcess) must match the one used in Deactivate, or the
                // handler stays subscribed.
                OnProcessEvent(nameof(TimelyProcess), () => TimelyProcess());
                return true;
            }

            return false;
        }

        public override bool Deactivate()
        {
            UnSubscribeOnProcessEvent(nameof(TimelyProcess));
            return InputedCameraManager.instance.ExitObmeliaShrine();
        }

        public override void UpdateSummaryData()
        {
            switch (ValvoMex.PlayScene.TimeManager.instance.curTimeID)
            {
                case TimeID.Spring:
                    _summaryData.Text = $"찾아갈 곳 : 신사";
                    break;
            }
        }

        public override async UniTask Play()
        {
            var actor = ActorManager.instance.GetActor(CharacterID.Ema);
            // Ema is set to unit scale before the camera enters the shrine.
            actor.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            await InputedCameraManager.instance.EnterObmeliaShrine(true);

            // Show is awaited before the targets are set, leaving the chamber as the only search
            // target with a visible mark.
            await PlayerAreaSearch.instance.Show();
            PlayerAreaSearch.instance.chamber.isSearchTarget = true;
            PlayerAreaSearch.instance.chamber.ShowMark();
            PlayerAreaSearch.instance.garden.isSearchTarget = false;
            PlayerAreaSearch.instance.garden.HideMark();
            PlayerAreaSearch.instance.cityCenter.isSearchTarget = false;
            PlayerAreaSearch.instance.cityCenter.HideMark();
        }

        public override async UniTask<bool> Complete()
        {
            // Hide is not awaited, so Complete returns true while the search UI may still be
            // hiding.
            PlayerAreaSearch.instance.Hide().Forget();
            return true;
        }


        public void TimelyProcess()
        {
            CheckEndMissionInShrine(ValvoMex.PlayScene.TimeManager.instance.curTimeID);
        }
        
        void CheckEndMissionInShrine(TimeID timeID)
        {
            // Returns early while the player cannot move, so the check is skipped for that call.
            if (PlayerManager.instance.player.moveController.CanMove.Value == false)
                return;
            
            
            var player = PlayerManager.instance.player;
            var currentSpotID = player.CurrentSpotID;
            if(currentSpotID != SpotID.ObmeliaShrine_Entrance)
                return;

            // Both calls are fire-and-forget, so completion starts alongside the kick-out scene
            // rather than after it.
            EventManager.instance.StartSceneEvent(CommonSceneEventID.Ema_Kick_Out).Forget();
            CompleteProcessInMission().Forget();
        }

        /// <summary>
        /// Reaching CableCar2 moves the search target from the chamber to the city center, and
        /// reaching IroJintenji moves it to the garden. Any other spot leaves the marks unchanged.
        /// </summary>
        public void OnStartSpot(SpotID spotID)
        {
            switch (spotID)
            {
                case SpotID.ObmeliaHill_CableCar2:
                    PlayerAreaSearch.instance.chamber.HideMark();
                    PlayerAreaSearch.instance.chamber.isSearchTarget = false;
                    PlayerAreaSearch.instance.cityCenter.QuickShowMark();
                    PlayerAreaSearch.instance.cityCenter.isSearchTarget = true;
                    break;
                case SpotID.IroJintenji:
                    PlayerAreaSearch.instance.chamber.HideMark();
                    PlayerAreaSearch.instance.chamber.isSearchTarget = false;
                    PlayerAreaSearch.instance.garden.QuickShowMark();
                    PlayerAreaSearch.instance.garden.isSearchTarget = true;
                    break;
            }
        }
    }
}
