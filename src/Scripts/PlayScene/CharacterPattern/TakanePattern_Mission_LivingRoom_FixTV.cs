/*
 * A routine pattern at the living-room TV spot, which it shares with the TV-watching pattern. It
 * uses the LivingRoom_FixTV sector and set point and returns true for CanSetDate.
 */
using static Obmelia.PlayScene.Heroine;
using System;
using UnityEngine;
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Mission_LivingRoom_FixTV : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_LivingRoom_TV;
        public override int Sector { get; } = TakaneCharacterPatternSector.LivingRoom_FixTV;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.LivingRoom_FixTV;
        public override bool CanSetDate { get; } = true;
    }
}
