/*
 * A routine pattern at the kitchen cooking spot that uses the Cooking sector and set point and
 * returns true for CanSetDate.
 */
using Obmelia.PlayScene.Mission;

namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Mission_Cooking : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_Kitchen_Cooking;
        public override int Sector { get; } = TakaneCharacterPatternSector.Cooking;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.Cooking;
        public override bool CanSetDate { get; } = true;
    }
}
