/*
 * Looks up map-point Transforms by FlagID from a dictionary filled in the inspector.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.Pool
{
    // The flagged points of the home's rooms.
    public class HomeRoomMap : MonoBehaviour
    {
        public static HomeRoomMap Instance;

        [SerializeField] public SerializedDictionary<FlagID, Transform> _mapPoints;

        /// <summary>
        /// The map that ran Awake most recently becomes Instance.
        /// </summary>
        public void Awake() => Instance = this;

        /// <summary>
        /// Returns null when the dictionary is unset or the flag is absent.
        /// </summary>
        public Transform GetMapPointByFlagID(FlagID flagID) =>
            _mapPoints != null && _mapPoints.TryGetValue(flagID, out var point) ? point : null;
    }
}
