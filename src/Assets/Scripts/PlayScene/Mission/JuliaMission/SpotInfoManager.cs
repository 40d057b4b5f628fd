using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // The spot info pages; every spot has one, locked until the player learns about it.
    public class SpotInfoManager : Singleton<SpotInfoManager>
    {
        public readonly Dictionary<SpotID, SpotInfoData> _infos = new();

        public SpotInfoData GetInfo(SpotID spotID) =>
            _infos.TryGetValue(spotID, out var info) ? info : _infos[spotID] = new SpotInfoData { SpotID = spotID };

        public void WriteData(SpotInfoData data) => _infos[data.SpotID] = data;
    }
}
