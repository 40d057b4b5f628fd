/*
 * Binds the second-floor mopping spot to the Mopping sector and set point, and keeps all other
 * base pattern behaviour.
 */
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Home_SecondFloor_Mopping : TakanePattern
    {
        public override SpotID Spot { get; } = SpotID.Home_SecondFloor_Mopping;
        public override int Sector { get; } = TakaneCharacterPatternSector.Mopping;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.Mopping;
    }
}
