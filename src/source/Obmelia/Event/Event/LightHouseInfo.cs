namespace Obmelia.PlayScene.LightHouse.UI
{
    // The lighthouse as the story reads it: open when it stands on the map, and how many swarms were sprayed off
    public class LightHouseInfo
    {
        public LightHousePhase Phase => SpotManager.Instance != null && SpotManager.Instance._spots.ContainsKey(SpotID.LightHouse)
            ? LightHousePhase.Active : LightHousePhase.Inactive;

        public int FlushCount => DataRepositoryManager.Instance.GetLighthouseCleaningData().LastCleanCount;
    }
}
