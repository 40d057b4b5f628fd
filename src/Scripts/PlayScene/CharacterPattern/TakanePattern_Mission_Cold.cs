/*
 * A routine pattern that reuses the bed spot shared with the sleep pattern, uses the Cold sector
 * and set point, and returns true for CanSetDate.
 */
using static Obmelia.PlayScene.Heroine;

namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Mission_Cold : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_Takanes_Bedroom_Bed;
        public override int Sector { get; } = TakaneCharacterPatternSector.Cold;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.Cold;
        public override bool CanSetDate { get; } = true;
    }
}
