using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Rank of a fish: the beach uses C (common) to A (rare); the sea uses Common to Fantastic
    public enum FishRank { C, B, A, Common, Rare, SuperRare, Epic, Legend, God, Fantastic }

    // A place where a fish bites; points are equal by place (the fish book has one picture per place)
    public class FishCatchPoint
    {
        public FishID FishID;
        public string Place;

        public FishCatchPoint(FishID fishID, string place) { FishID = fishID; Place = place; }
        public override bool Equals(object obj) => obj is FishCatchPoint other && other.Place == Place;
        public override int GetHashCode() => Place?.GetHashCode() ?? 0;
        public override string ToString() => Place;
    }
}

namespace Obmelia.PlayScene.Content.Fishing
{
    public enum FishType { Fish, Etc, Garbage }

    public enum FishState { Unknown, Normal, Idle, DetectBait, BeingBaited, Catch, Fight, Fighting, Caught, Escaped, Die }

    public enum FishingResult { SUCCESS, FAIL }

    public enum EventTable { OnChangedTime, OnRespawnedFish }

    // What the result window shows after a bite
    public class FishingResultInfo
    {
        public Sprite resultImage;
        public string resultText;
    }

    // A fish swimming in a fishing spot, as the bait and the fishing content see it
    public interface IFishObject
    {
        Transform transform { get; }
        bool IsAvailable { get; set; }
        bool IsRandom { get; set; }
        FishRank _rank { get; }
        FishType _fishType { get; }
        string _fishSort { get; }
        FishingResult _result { get; set; }
        Sequence StartHoodAnimation();
    }

    public interface IFish
    {
        FishState State { get; set; }
    }

    public interface IFishBody
    {
        float Size { get; set; }
    }

    public static class FishAnimParameter
    {
        public const string Move = "Move";
        public const string Eat = "Eat";
    }

    public static class AssetPath
    {
        public const string WAVE_ENTER_SPRITE_PATH = "Sprites/Fishing/WaveEnter";
        public const string WAVE_EXIT_SPRITE_PATH = "Sprites/Fishing/WaveExit";
        public const string WAVE_FIGHTER_SPRITE_PATH = "Sprites/Fishing/WaveFight";
        public const string WAVE_SPRITES_PATH = "Sprites/Fishing/Wave";
    }
}
