/*
 * Concrete placement patterns for Asami, one class per spot. Every one uses Sector 0 and SetPoint
 * 0, so Matches accepts any Asami record at the class's spot with sector 0. Set goes through the
 * shared AsamiPattern override, which hands the pattern to its Spot. Unset ends in the base
 * version, which returns true without acting. Some classes change the pattern type or allow dates.
 */
using UnityEngine;

namespace Obmelia.PlayScene.CharacterPattern
{
    using System;

    public abstract class AsamiPattern : CharacterPatternBase
    {
        public override CharacterID CharacterID => CharacterID.Asami;
        
        public override bool Set()
        {
            // Success is whatever CharacterPatternSet on the spot reports; CanSet is not consulted
            // here.
            return Spot.CharacterPatternSet(this);
        }
    }
    
    public class AsamiPattern_Home_AsamiRoom : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_AsamiRoom;
        public override int Sector => 0;
        public override int SetPoint => 0;

        /// <summary>
        /// Calls straight through to AsamiPattern.Set, so behaviour is the same as in classes that
        /// do not override it.
        /// </summary>
        public override bool Set()
        {
            return base.Set();
        }

        /// <summary>
        /// Resolves to CharacterPatternBase.Unset, which returns true.
        /// </summary>
        public override bool Unset()
        {
            return base.Unset();
        }
    }
    /// <summary>
    /// With no Set or Unset override, this inherits the AsamiPattern and base behaviour unchanged.
    /// </summary>
    public class AsamiPattern_Home_BathRoom : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_BathRoom;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_BathRoom_Washer : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_BathRoom_Washer;
        public override int Sector => 0;
        public override int SetPoint => 0;
        
        public override bool Set()
        {
            return base.Set();
        }

        public override bool Unset()
        {
            return base.Unset();
        }
    }
    public class AsamiPattern_Home_Kitchen : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_Kitchen;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_Kitchen_Mopping : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_Kitchen_Mopping;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_Kitchen_WashingDish : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_Kitchen_WashingDish;
        public override int Sector => 0;
        public override int SetPoint => 0;
        
        public override bool Set()
        {
            return base.Set();
        }

        public override bool Unset()
        {
            return base.Unset();
        }
    }
    public class AsamiPattern_Home_LivingRoom : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_LivingRoom;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_LivingRoom_Vacuum : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_LivingRoom_Vacuum;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_SecondFloor : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_SecondFloor;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_SecondFloor_Duster : AsamiPattern
    {
        public override SpotID Spot => SpotID.Home_SecondFloor_Duster;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_Shower : AsamiPattern
    {
        /// <summary>
        /// Reports Shower instead of the default Stand type.
        /// </summary>
        public override CharacterPatternType Type => CharacterPatternType.Shower;
        public override SpotID Spot => SpotID.Home_Shower;
        public override int Sector => 0;
        public override int SetPoint => 0;
        
        public override bool Set()
        {
            return base.Set();
        }

        public override bool Unset()
        {
            return base.Unset();
        }
    }
    public class AsamiPattern_Home_Sleep : AsamiPattern
    {
        /// <summary>
        /// Reports Sleep instead of the default Stand type.
        /// </summary>
        public override CharacterPatternType Type => CharacterPatternType.Sleep;
        public override SpotID Spot => SpotID.Home_Sleep;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }
    public class AsamiPattern_Home_Toilet : AsamiPattern
    {
        /// <summary>
        /// Reports Toilet instead of the default Stand type.
        /// </summary>
        public override CharacterPatternType Type => CharacterPatternType.Toilet;
        public override SpotID Spot => SpotID.Home_Toilet;
        public override int Sector => 0;
        public override int SetPoint => 0;
    }

    public class AsamiPattern_Mission_Borrow_Money : AsamiPattern
    {
        public override CharacterPatternType Type => CharacterPatternType.MissionBorrowMoney;
        public override SpotID Spot => SpotID.Mission_Borrow_Money;
        public override int Sector => 0;
        public override int SetPoint => 0;
        /// <summary>
        /// The only pattern here with CanSetDate true; CanSetMission stays false as in the base.
        /// </summary>
        public override bool CanSetDate => true;
    }
}
