namespace Obmelia.PlayScene.Shrine.MainSector
{
    // Yoshiko's spot data; the ring's interface lines are told until she has explained it once
    public class ShrineYoshikoDTO : NpcSpotData
    {
        public bool ShowRingDialogue = true;
    }
}
