using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        // Objects of a spot's rooms (hotel, shrine) are readied with the spot they stand in
        public virtual void Init(Spot spot) => Init();

        // The hotel chore this object asks for (its mini-game)
        [UnityEngine.SerializeField] public MiniGameID _workMiniGameID;

        // Does the chore: the mini-game is played if vitality allows; true when cleared
        public UniTask<bool> WorkAsync() => global::Obmelia.PlayScene.Hotel.Utility.CheckAndPlayMiniGame(_workMiniGameID);

        /// <summary>
        /// Entering the object is the same as doing its chore.
        /// </summary>
        public UniTask<bool> Enter() => WorkAsync();

        // After the chore: the object back to its resting look
        public UniTask Exit()
        {
            // With the base Hide and Show this deactivates and then reactivates the object, so its
            // OnDisable and OnEnable run.
            Hide();
            Show();
            return UniTask.CompletedTask;
        }
    }
}
