/*
 * Binds Takane's room spot to the TakanesRoom sector and set point, and keeps all other base
 * pattern behaviour.
 */
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Home_TakaneRoom : TakanePattern
    {
        public override SpotID Spot { get; } = SpotID.Home_Takanes_Room;
        public override int Sector { get; } = TakaneCharacterPatternSector.TakanesRoom;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.TakanesRoom;
    }
}
