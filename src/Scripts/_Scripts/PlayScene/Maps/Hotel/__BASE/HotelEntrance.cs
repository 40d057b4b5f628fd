using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    // The hotel's front hall where the player comes in from town
    public class HotelEntrance : HotelSector
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints = new();

        public override string Name => "Lobby";
        public override string Floor => "1F";
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(pair => (int)pair.Key, pair => pair.Value);
    }
}
