using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using UnityEngine;

namespace Obmelia
{
    // Runs the play scene: loads its data (a new game, or the slot chosen on the title), then the managers' phases
    // Init -> SubscribeObserver -> ApplyPlayData -> ApplyLocalizeData, in the order the scene lists them.
    public class PlayManager : MonoBehaviourSingleton<PlayManager>
    {
        // Slot to load when the play scene starts; -1 starts a new game
        public static int LoadSlotID = -1;

        public static bool IsRunningGame;

        public static PlayScene.PlayData PlayData { get; set; } = new();

        [SerializeField] public List<MonoBehaviour> _managers = new();

        public bool IsReady { get; private set; }

        public void Start() => Play().Forget();

        public async UniTask Play()
        {
            IsRunningGame = false;
            if (LoadSlotID < 0)
            {
                // a new game keeps the name entered on the title
                var name = DataManager.Account.UserName;
                DataRepositoryManager.Instance.Init();
                DataManager.Account.UserName = name;
            }
            else
                DataRepositoryManager.Instance.LoadSaveData(LoadSlotID);
            GameManager.Instance.SaveSlotID = LoadSlotID;
            LoadSlotID = -1;

            await SaveManager.Init();
            foreach (var manager in _managers.OfType<IInitializable>()) manager.Init();
            foreach (var manager in _managers.OfType<ISubscriber>()) manager.SubscribeObserver();
            PlaySceneHandler.Instance.IsPlayDataApplying = true;
            foreach (var manager in _managers.OfType<IPlayDataApply>()) manager.ApplyPlayData();
            IPlayDataApply.ActionForPlayData?.Invoke();
            PlaySceneHandler.Instance.IsPlayDataApplying = false;
            foreach (var manager in _managers.OfType<ILocalizable>()) await manager.ApplyLocalizeData();
            // the stage starts: the HUD shows the costs and follows them (CommonUIManager.SubscribeObserver)
            EventBus.Publish(PlayScene.EventType.StageStart, new CostAmountModifyData());
            // the scene opens on the spot the player is in (SpotManager.CurrentSpot), shown as entering it from the map shows it
            SpotManager.Instance.ShowCurrentSpot();
            SpotManager.Instance._onSpotEnter.OnNext(SpotManager.Instance.CurrentSpot);

            IsRunningGame = true;
            IsReady = true;
        }

        // Story-only content (e.g. the Tonk mini-game) starts only while a scenario is playing
        public bool CanActivateFromStoryLineOnly() => ScenarioManager.Instance != null && ScenarioManager.Instance.IsPlaying;

        #region Event scenes

        // An event scene is running: the information notice and the player's figure give way to it
        public bool IsEventing;
        public bool IsInformationNoticeShown { get; private set; } = true;

        public void HideInformationNotice() => IsInformationNoticeShown = false;

        public void ShowInformationNotice() => IsInformationNoticeShown = true;

        public void HidePlayer()
        {
            if (global::Player.Instance != null) global::Player.Instance.gameObject.SetActive(false);
        }

        // Still eventing while the event driver shows an event; else the player's figure comes back
        public bool UpdateEventing()
        {
            bool eventing = EventManager.Instance != null && EventManager.Instance.IsEventMode;
            if (!eventing && global::Player.Instance != null) global::Player.Instance.gameObject.SetActive(true);
            return eventing;
        }

        #endregion

        #region Input gate

        // The camera focus of the live stage (the theater date goes back to it)
        public const string CameraFocusLive = "Live";

        public BlockClickType _blockClick = BlockClickType.Passable;

        // Moving between spots and sectors waits while clicks are blocked: during a scenario, or when something set it (e.g. a cut-scene)
        public BlockClickType IsBlockClick
        {
            get => ScenarioManager.Instance != null && ScenarioManager.Instance.IsPlaying ? BlockClickType.Blocked : _blockClick;
            set => _blockClick = value;
        }

        // True when an open popup has to be dealt with first (the move is then dropped)
        public UniTask<bool> ProcessBlockPopup() => UniTask.FromResult(PopupManager.Instance != null && PopupManager.Instance.IsOpened);

        #endregion
    }
}

namespace Obmelia.PlayScene
{
    public enum BlockClickType
    {
        Passable, Blocked,
    }
}
