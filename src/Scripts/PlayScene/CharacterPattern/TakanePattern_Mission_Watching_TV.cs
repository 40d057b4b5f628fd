/*
 * A routine pattern at the living-room TV spot whose Set never calls base.Set. Set plays a sitting
 * sound without awaiting it, records mission TV time on the current HeroineAction, and starts the
 * TPCS commentary with that result in the background. It then picks one of two beater animations
 * together with a layer order, and it always returns false. Unset defers to the base.
 */
using Cysharp.Threading.Tasks;
using static Obmelia.PlayScene.Heroine;
using Obmelia.PlayScene.Placement;
using UnityEngine;
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Mission_Watching_TV : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_LivingRoom_TV;
        public override int Sector { get; } = TakaneCharacterPatternSector.SitWatchTV;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.SitWatchTV;
        public override bool CanSetDate { get; } = true;

        public override bool Set()
        {
            Facade.AddSe("Sitting_01").Forget();
            BarTimeSession_BarTimeHold = m_HeroineStateController.GetCurrentComponent<HeroineAction>().IncreaseTVTime(HeroineAction.ExcuteWorkType.Mission);
            TPCS.ApplyTVCommentaryLate(BarTimeSession_BarTimeHold).Forget();
            // Random.Range(0f, 1f) is uniform, so each branch runs about half the time. Values
            // above 0.5 use Bofa0 with Behind_Behind, and all others use Bofa1 with Behind.
            if (0.5f < UnityEngine.Random.Range(0f, 1f))
            {
                CharacterAni_Sc = InitializeBeaterAnimationScript(AniSc_TakaneSecondFloor_Routine_Bofa0);
                InitialOrderInLayerDefault = ContainerOrder.Behind_Behind;
                return false;
            }
            else
            {
                CharacterAni_Sc = InitializeBeaterAnimationScript(AniSc_TakaneSecondFloor_Routine_Bofa1);
                InitialOrderInLayerDefault = ContainerOrder.Behind;
                return false;
            }
        }

        public override bool Unset()
        {
            return base.Unset();
        }
    }
}
