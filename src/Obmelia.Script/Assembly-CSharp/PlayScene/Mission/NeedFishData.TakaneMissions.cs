namespace Obmelia.PlayScene.Mission
{
    public partial struct NeedFishData
    {
        // The size class asked for (one fish of it)
        public readonly FishSize Size;

        public NeedFishData(FishID fishID, FishSize size) : this(fishID, 1) => Size = size;
    }
}
