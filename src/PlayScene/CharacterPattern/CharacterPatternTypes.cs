using System.Collections.Generic;
using CysharpExtension;
using UnityEngine;

namespace Obmelia.PlayScene.CharacterPattern
{
    // What a heroine is doing in a pattern (the schedule picks a pattern by type, spot and sector)
    public enum CharacterPatternType { Normal, Stand, Routine, Speak, Sleep, Shower, Toilet, Mission, MissionBorrowMoney }

    // A spine clip a pattern plays on its body
    public struct PlayingAnimation
    {
        public string SkinName;
        public string AnimationName;
        public bool IsLoop;

        public PlayingAnimation(string skinName, string animationName, bool isLoop = true)
        {
            SkinName = skinName;
            AnimationName = animationName;
            IsLoop = isLoop;
        }
    }

    public interface ICharacterPattern
    {
        CharacterBodyBase CharacterBody { get; }
        CharacterPatternType Type { get; }
        SpotID Spot { get; }
        int Sector { get; }
        CharacterPatternType CharacterPatternType { get; }
        SpotID SetSpotID { get; }
        int SetSectorID { get; }
        CharacterSectorID CurrentSectorID => CharacterSectorID.NoShow;
        List<PlayingAnimation> PlayingAnimations => new() { new PlayingAnimation("default", Type.ToString()) };
        void Init() { }
        void ResetSubject() { }
    }

    public abstract partial class CharacterPatternBase
    {
        [SerializeField] public Character _character;
        // the room of the schedule's roll that finds this pattern (set in the scene; None: the roll never names it)
        [SerializeField] public CharacterManager.SetSectorType _setSectorType;

        // what CharacterManager matches against its roll (GetCharacterPatternType, GetSpotAndSector) and places her by;
        // a pattern the roll never names keeps its own type and place
        bool Scheduled => _setSectorType != CharacterManager.SetSectorType.None;
        public CharacterPatternType CharacterPatternType => Scheduled ? CharacterManager.GetCharacterPatternType(_setSectorType) : Type;
        public SpotID SetSpotID => Scheduled ? CharacterManager.GetSpotAndSector(CharacterID, _setSectorType).Item1 : Spot;
        public int SetSectorID => Scheduled ? CharacterManager.GetSpotAndSector(CharacterID, _setSectorType).Item2 : Sector;

        // the heroine this pattern places
        public Character character => _character != null ? _character : _character = GetComponentInParent<Character>(true);

        // the schedule may pick this pattern now
        public bool IsInteractable() => CanSet();
    }

    public static class CharacterPatternExtensions
    {
        // Places the pattern's heroine at the spot, sector and set point of the pattern
        public static bool CharacterPatternSet(this SpotID spotID, CharacterPatternBase pattern)
        {
            if (CharacterManager.Instance == null || CharacterManager.Instance._characters == null || !CharacterManager.Instance._characters.ContainsKey(pattern.CharacterID)) return false;
            CharacterManager.Instance.SetCharacterSpot(pattern.CharacterID, spotID, pattern.Sector, pattern.SetPoint);
            return true;
        }
    }
}
