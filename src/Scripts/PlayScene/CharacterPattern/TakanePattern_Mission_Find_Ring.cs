/*
 * A routine pattern at the home outside spot that uses the Find_Ring sector and set point and
 * returns true for CanSetDate.
 */
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Mission_Find_Ring : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_Outside;
        public override int Sector { get; } = TakaneCharacterPatternSector.Find_Ring;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.Find_Ring;
        public override bool CanSetDate { get; } = true;
    }
}
