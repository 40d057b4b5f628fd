/*
 * A variant of the table game that changes only the name, type and guide text.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    public class CleanKitchenTable : CleanTable
    {
        public override string Name => "싱크대";
        public override MiniGameType Type => MiniGameType.KitchenTable;
        public override string GuideText => "쓰레기를 치워보자!";
    }
}
