/*
 * Abstract base for a character placement pattern. Subclasses fix the character, spot, sector and
 * set point. Init stores the pattern ID, and Matches compares a saved character record against
 * this pattern. By default CanSet, Set and Unset succeed without acting, mission and date flags
 * are off, and the type is Stand.
 */
namespace Obmelia.PlayScene.CharacterPattern
{
    using System;
    using UnityEngine;

    public abstract partial class CharacterPatternBase : MonoBehaviour, ICharacterPattern, IInitializable<CharacterPatternID>
    {
        [SerializeField] public CharacterBodyBase _characterBody;

        public CharacterPatternID _patternID;

        public abstract CharacterID CharacterID { get; }
        public abstract SpotID Spot { get; }
        public abstract int Sector { get; }
        public abstract int SetPoint { get; }

        public CharacterPatternID ID
        {
            get { return _patternID; }
            set { _patternID = value; }
        }

        public virtual CharacterPatternType Type => CharacterPatternType.Stand;

        public CharacterBodyBase CharacterBody => _characterBody;

        public virtual bool CanSetMission => false;

        public virtual bool CanSetDate => false;

        public void Init(CharacterPatternID id)
        {
            ID = id;
        }

        public virtual bool CanSet()
        {
            return true;
        }
        public virtual bool Set() => true;

        public virtual bool Unset()
        {
            return true;
        }

        /// <summary>
        /// Compares only character, spot and sector; SetPoint and the pattern ID play no part.
        /// </summary>
        public bool Matches(CharacterDTO data)
        {
            // This local named ID shadows the ID property within this method.
            var ID = data.characterID;
            var spotID = data.Spot;
            var sector = data.sector;

            return ID.Equals(this.CharacterID) && spotID.Equals(this.Spot) && sector.Equals(this.Sector);
        }
    }
}
