/*
 * A routine pattern at the home shower spot. Set adjusts clothing through TPCS, sets the
 * Exise_Right animator flag, runs the after-shower step, picks the panel-fade animation at index 1
 * and then defers to the base Set. Unset half-opens the character controller before the base Unset
 * runs.
 */
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Home_Shower : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_Shower;
        public override int Sector { get; } = TakaneCharacterPatternSector.Shower;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.Shower;

        public override bool Set()
        {
            TPCS.AddPanties();
            TPCS.RemovePanties();
            if (m_TakaneCharacterController.transform.position.x > m_TakaneCharacterController.transform.position.x)
            {
                SkeletonMecanimParameterBool("Exise_Right", true);
            }
            else
            {
                SkeletonMecanimParameterBool("Exise_Right", false);
            }
            
            TPCS.AfterShower();
            TPCS.AddPanties();
            CharacterAni_Sc = AniSc_PanelFade[1];
            return base.Set();
        }

        public override bool Unset()
        {
            m_TakaneCharacterController.OpenHalf();
            return base.Unset();
        }
    }
}
