/*
 * A variant of the table game that can be placed only when the stage has no tutorial and
 * CleanSunbed's static IsReady is true.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    public class CleanPlayerRoomBed : CleanTable
    {
        public override string Name => "주인집 침대";
        public override MiniGameType Type => MiniGameType.Player_Room_Bed;
        public override string GuideText => "쓰레기를 치워보자!";
        
        public override bool CanSet => StageProgressManager.Instance.StageInfo.HasTutorial == false && CleanSunBed.CleanSunbed.IsReady;
            
    }
}
