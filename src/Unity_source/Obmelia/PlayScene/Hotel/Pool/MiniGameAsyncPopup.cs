using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Hotel
{
    // A hotel chore's mini-game opened from an object; WaitAsync ends true when it was cleared.
    // RewardOffset (0-1, from the rooms' rating) raises the gold the cleared chore pays.
    public abstract class MiniGameAsyncPopup
    {
        public const int BaseReward = 100;

        public float RewardOffset;
        public UniTask<bool> WaitAsync;

        public abstract MiniGameID MiniGameID { get; }

        public int Reward => (int)(BaseReward * (1f + RewardOffset));

        public async UniTask<bool> Play()
        {
            bool isClear = await global::Obmelia.PlayScene.Hotel.Utility.CheckAndPlayMiniGame(MiniGameID);
            if (isClear) CostManager.Instance.GainCost(CostID.Gold, Reward);
            return isClear;
        }
    }
}
