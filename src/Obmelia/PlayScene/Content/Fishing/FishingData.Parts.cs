namespace Obmelia.PlayScene.Content.Fishing
{
    public partial class FishingData
    {
        public string _contentTypeName = "Beach";

        // the pattern the current bite plays: 1 = the fish fights free of the hook (BossRandomDatas)
        public int _playingRandomIndex;

        public void RollPlayingPattern() => _playingRandomIndex = RandomHelper.Winner_Number(BossRandomDatas) ? 1 : 0;
    }
}
