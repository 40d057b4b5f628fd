/*
 * A routine pattern at Takane's bed. Set first counts a nap on the current HeroineAction and then
 * branches on WakeCheck. While asleep, it turns off shadows and half VFXs, adds the outer clothes,
 * takes off the socks, ribbon and crystal items, and picks a sleep animation by BoolCount. When
 * awake, it adds the full outfit and uses the sleep-quit animation. Unset runs the after-sleep
 * step and restores the full outfit.
 */
using static Obmelia.PlayScene.Heroine;
using UnityEngine;
namespace Obmelia.PlayScene.CharacterPattern
{
    public class TakanePattern_Home_Sleep : TakanePattern
    {
        public override CharacterPatternType Type { get; } = CharacterPatternType.Routine;
        public override SpotID Spot { get; } = SpotID.Home_Takanes_Bedroom_Bed;
        public override int Sector { get; } = TakaneCharacterPatternSector.Sleep;
        public override int SetPoint { get; } = TakaneCharacterPatternSetPoint.Sleep;

        public override bool Set()
        {
            // The result of GetCurrentComponent is used without a null check, so a HeroineAction
            // must be present when Set runs.
            m_HeroineStateController.GetCurrentComponent<HeroineAction>().IncreaseNap();
            if (!ComSc_HeroineBodyMove.WakeCheck())
            {
                VCS_04.SetAllShadowOff();
                VCS_04.SetActiveHalfVFXs(false);
                TPCS.AddShoes();
                TPCS.AddPanties();
                TPCS.AddBras();
                TPCS.AddShirt();
                TPCS.AddPants();
                TPCS.AddShorts();
                TPCS.AddPantyhoses();
                TPCS.OffSocks();
                TPCS.OffRibbon();
                TPCS.OffCrystalBra();
                TPCS.OffCrystalPanties();
                // BoolCount must be a valid index into AniSc_TakaneSleep.
                CharacterAni_Sc = AniSc_TakaneSleep[BoolCount];
            }
            else
            {
                TPCS.AddShoes();
                TPCS.AddPanties();
                TPCS.AddBras();
                TPCS.AddShirt();
                TPCS.AddPants();
                TPCS.AddShorts();
                TPCS.AddPantyhoses();
                TPCS.AddSocks();
                TPCS.AddRibbon();
                CharacterAni_Sc = AniSc_TakaneSleepQuit[0];
            }
            return base.Set();
        }
        public override bool Unset()
        {
            // The outfit added after AfterSleep matches the awake branch of Set.
            TPCS.AfterSleep();
            TPCS.AddShoes();
            TPCS.AddPanties();
            TPCS.AddBras();
            TPCS.AddShirt();
            TPCS.AddPants();
            TPCS.AddShorts();
            TPCS.AddPantyhoses();
            TPCS.AddSocks();
            TPCS.AddRibbon();
            return base.Unset();
        }
    }
}
