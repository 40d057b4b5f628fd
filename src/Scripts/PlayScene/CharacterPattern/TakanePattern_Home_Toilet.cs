/*
 * A routine pattern that binds the home toilet spot to the Toiret sector and set point, and keeps
 * the base Set and Unset.
 */
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Home_Toilet : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_Toilet;
        public override int Sector { get; } = TakaneCharacterPatternSector.Toiret;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.Toiret;
    }
}
