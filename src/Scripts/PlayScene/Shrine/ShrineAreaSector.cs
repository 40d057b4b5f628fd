using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Shrine
{
    // A shrine sector with no objects of its own: the worship path (Entrance, Stairs) and the omikuji area (SideA, SideB)
    public class ShrineAreaSector : ShrineSector
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints = new();

        public override string Name => _sectorID.GetName();
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(pair => (int)pair.Key, pair => pair.Value);
    }
}
