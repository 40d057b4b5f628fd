using Cysharp.Threading.Tasks;
using MessagePipe;
using UnityEngine;

namespace Obmelia.PlayScene.Home.Pool
{
    // Takes the pool machine's request for its mini-game; once navigation is allowed, the mini-game is played and
    // its clear announced (MessagePipe, MiniGameID).
    public class MinigameNavigateSystem : MonoBehaviour
    {
        public static bool IsAbleToNavigate { get; set; }

        [SerializeField] public MiniGameID _miniGameID = MiniGameID.SetPoolEnvironment;

        public bool _requested;

        public void OnEnable()
        {
            IsAbleToNavigate = false;
            EventHub.Subscribe<OnActiveMinigameTakaneRoomToPresentMessage>(OnRequest);
        }

        public void OnDisable() => EventHub.Unsubscribe<OnActiveMinigameTakaneRoomToPresentMessage>(OnRequest);

        // Taken when the mini-game is there and nothing is playing.
        public bool OnRequest(OnActiveMinigameTakaneRoomToPresentMessage request)
        {
            var manager = MiniGameManager.Instance;
            if (manager == null || manager.IsPlaying || manager._miniGames == null || !manager._miniGames.ContainsKey(_miniGameID)) return false;
            Debug.Log($"[MinigameNavigateSystem] {request.message} -> {_miniGameID}");
            return _requested = true;
        }

        public void Update()
        {
            if (!IsAbleToNavigate || !_requested) return;
            IsAbleToNavigate = _requested = false;
            Navigate().Forget();
        }

        public async UniTask Navigate()
        {
            if (await MiniGameManager.Instance.StartMiniGame(_miniGameID)) GlobalMessagePipe.GetPublisher<MiniGameID>().Publish(_miniGameID);
        }
    }
}
