/*
 * A mission that becomes available once Rokki has been met and the player holds a wood fox head.
 * Activation hides the wood fox object in the village, and Play moves the player into the garden,
 * spawns Rokki, runs a scene event and then offers two choices. Either choice starts
 * CompleteProcessInMission. Only the first choice sets the mission flag and uses up one head.
 * Complete removes the spawned Rokki actor.
 */
using System;
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using Obmelia.PlayScene.Mission.Deliver;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using ValvoMex.PlayScene;
using ValvoMex.PlayScene.Dialogue;
using ValvoMex.UI;
using UnityEngine.EventSystems;
using Obmelia.PlayScene.Global;
using Obmelia.PlayScene.Mission.Reward;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureAfterPickWoodFox : TreasureMission
    {
        /// <summary>
        /// UpdateSummaryData overwrites these fields in place, so the rain texts remain on this
        /// instance for later reads.
        /// </summary>
        public MissionSummaryData _summaryData = new MissionSummaryData
        {
            MainText = $"우에하라 집의 정원으로 이동한다.",
            SubText = $"동네에 정원이 생겼다고 들었다.",
            Text = $"찾아갈 곳 : 우에하라",
        };

        public override MissionSummaryData SummaryData => _summaryData;
        
        /// <summary>
        /// Amount(ItemID) &gt; 0 requires at least one head, which the first choice in Play later
        /// spends.
        /// </summary>
        public override bool CanSet =>
            Production.MeetRokki &&
            OrdinaryItem.instance.item.Amount(ItemID.WoodFoxHead) > 0;


        public override bool Activate()
        {
            return HideHideObject(SpotID.Village_10, HideObjectID.WoodFox);
        }

        public override bool Deactivate()
        {
            return InputedCameraManager.instance.ExitUeharaGarden1();
        }

        public override void UpdateSummaryData()
        {
            // Only rain swaps the texts; any other weather keeps the current values.
            if (ValvoMex.PlayScene.TimeManager.instance.weather == WeatherID.Rain)
            {
                _summaryData.MainText = $"우에하라 집의 문을 두드린다.";
                _summaryData.SubText = $"비 오는 날 정원을 방문하는 것은 실례겠지...";
                _summaryData.Text = $"찾아갈 곳 : 우에하라 집 입구";
            }
        }

        public override async UniTask Play()
        {
            var spot = MapManager.instance.map.GetSpot(SpotID.UeharaGarden_Entrance)!;
            SpotManager.Instance?.HideCurrentSpot(); // the other spots leave focus
            // The player is placed at the entrance before the garden camera is entered and
            // awaited.
            PlayerManager.instance.player.TelPortInSpot(SpotID.UeharaGarden_Entrance, true);
            
            await InputedCameraManager.instance.EnterUeharaGarden(true);

            // Rokki is created at the same entrance spot and fetched right away for its idle
            // animation.
            ActorManager.instance.CreateActor(CharacterID.Rokki, SpotID.UeharaGarden_Entrance, false, ModelDirection.Right, true);
            var actor = ActorManager.instance.GetActor(CharacterID.Rokki);
           
            // Slot 0 of the event data is filled with Rokki's position and emotion before the
            // scene event reads it.
            EventManager.instance.eventData.SetCharacterIDs(CharacterID.Rokki);
            EventManager.instance.eventData.SetPosition(0, CharacterPosition.Right);
            EventManager.instance.eventData.SetEmo(0, CharacterEmotion.Normal);

            actor.animation.SetAnimation(ModelDirection.Right, AnimationName.idle, true);

            // A count of exactly 1 plays the first version; 0, 2 or more play the repeat version.
            if (RokkiPlayerTalk.Count == 1)
            {
                await EventManager.instance.StartSceneEvent(CommonSceneEventID.Rokki_NewGarden2);
            }
            else
            {
                await EventManager.instance.StartSceneEvent(CommonSceneEventID.Rokki_NewGarden2_Repeat);
            }

          
            HideHideObject(SpotID.Village_10, HideObjectID.WoodFox);

            // Show is not awaited, so Play returns at once and completion is driven by the click
            // actions.
            SelectionUI.instance.Show(new List<SelectionData>()
            {
                new SelectionData
                {
                    text = $"녹기에게 나무상꾸미를 돌려준다.",
                    clickAction = index =>
                    {
                        // 핵심 플래그
                        flag.Value = true;
                        // Passing -1 removes one head.
                        OrdinaryItem.instance.item.Amount(ItemID.WoodFoxHead, -1);
                    
                        CompleteProcessInMission().Forget();
                    
                        SelectionUI.instance.Hide();
                    }
                },
                new SelectionData
                {
                    text = $"아직은 가지고 있는다.",
                    clickAction = index =>
                    {
                        // Declining keeps the item and leaves the flag unchanged.
                        CompleteProcessInMission().Forget();
                        
                        SelectionUI.instance.Hide();
                    }
                }
            });
        }

        public override async UniTask<bool> Complete()
        {
            // Complete always returns true.
            ActorManager.instance.DeleteActor(CharacterID.Rokki);
            return true;
        }
    }
}
