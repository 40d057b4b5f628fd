using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public interface ICharacterBody
    {
        bool Interactable { get; set; }
        string HalfBodyName { get; }
    }

    // Kinds of a heroine's talk lines
    public enum DialogueType { Talk, TalkPreConditionFail, SlapOpen, SlapClose, Dad1 }

    public enum CharacterEscapeState { None, EscapeReady, EscapeWatch }

    // Affinity grades by favour (a quarter of the limit each)
    public enum AffinityGradeType { None, Liking, LikingX, Love, LoveX }

    public enum GameMissionStepID { None, MioMissionStep1_1 }

    public enum GameMissionStepType { Talk, Play }

    // Names of the presentations (scenario labels) that change how a heroine reacts
    public static class ScenePresentationName
    {
        public const string CommChat_MBad_GetOut = "CommChat_MBad_GetOut";
    }

    public static class AssetUtil
    {
        public static string GetCharacterAssetName(CharacterID characterID) => characterID.ToString();
    }

    public static class TweenExtension
    {
        public static DG.Tweening.Sequence GetDefaultSequence() => DG.Tweening.DOTween.Sequence();
    }

    // A step of a heroine's game mission (its number counts from 1)
    public class GameMissionStep
    {
        public GameMissionStepID GameMissionStepID;
        public GameMissionStepType GameMissionStepType;
    }

    public class GameMissionTable : Dictionary<(CharacterID, int), GameMissionStep>
    {
        public GameMissionStep GetItemByCharacterIDAndMissionStepCount(CharacterID characterID, int step) =>
            TryGetValue((characterID, step), out var item) ? item : null;
    }

    // The date button of the HUD
    public class DateButton : MonoBehaviour
    {
        [SerializeField] public Button _button;
    }
}
