using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The walking town map: whether it takes input, the player's figure on it, the map shown and its markers
    public static partial class Scene
    {
        public static bool Enable;
        public static bool _lockInput;
        public static TownCharacter Char;
        public static Town _currentMap;
        public static readonly MapSpotList _mapSpots = new();
        public static Sequence _lockSequence;
        public static GameObject _gameObject;
    }
}
