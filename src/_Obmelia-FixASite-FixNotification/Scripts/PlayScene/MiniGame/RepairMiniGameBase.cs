using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame
{
    // The repair mini-games (elevator wires, laptop Wi-Fi): a board with complete/cancel buttons and a time bar.
    // The time runs down while the board is played (GameManager's timer); a wrong answer costs vitality and time;
    // running out of time fails the game.
    public abstract class RepairMiniGameBase : MiniGameBase
    {
        [SerializeField, Space] public GameObject _mainScene;
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public Button _completeButton;
        [SerializeField] public Button _cancelButton;
        [SerializeField] public Slider _timerSlider;
        [SerializeField] public AudioSource _audioSource;
        [SerializeField] public float _startTime = 30f;

        public int HpDecreaseMissAmount = 1;
        public float MissTimeSpend = 3f;
        public int _missCount;
        public readonly CancellationTokenSource _cancellationTokenSource = new();
        public readonly PlayOption miniGameOption = new();

        public RepairScene scene => RepairScene.Instance;
        public static float RemainTime => GameManager.Instance.TimerManager.RemainTime;

        // Whether the player may hand the board in (complete button) and is timed
        public class PlayOption
        {
            public bool CanSet = true;
        }

        // The repairer on the scene: its "HP" is the player's vitality
        public class RepairScene
        {
            public static RepairScene Instance { get; } = new();
            public RepairScene MainScene => this;
            public readonly Repairer HandyCleaner = new();

            public class Repairer
            {
                // taken or given as the game's other costs are (UseCost/GainCost), so the HUD hears of the change
                public void AddHp(int amount)
                {
                    if (amount < 0) CostManager.Instance.UseCost(CostID.Vitality, -amount);
                    else CostManager.Instance.GainCost(CostID.Vitality, amount);
                }
            }
        }

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
            _completeButton.onClick.RemoveAllListeners();
            _completeButton.onClick.AddListener(Submit);
            _cancelButton.onClick.RemoveAllListeners();
            _cancelButton.onClick.AddListener(() => EndMiniGame(false));
        }

        public override void ResetForPlay()
        {
            _missCount = 0;
            GameManager.Instance.TimerManager.RemainTime = _startTime;
            _timerSlider.value = _startTime;
        }

        // The complete button: the board is checked as it stands
        public abstract void Submit();

        public void UpdateHandlerMissCount(int count) => _missCount += count;

        // The bar goes from green (full time) to red (none left)
        public void UpdateTimerSliderColor(float time)
        {
            _timerSlider.value = time;
            if (_timerSlider.fillRect != null && _timerSlider.fillRect.TryGetComponent<Image>(out var fill))
                fill.color = Color.Lerp(Color.red, Color.green, time / _startTime);
        }

        public void Update()
        {
            if (!Interactable || _isEnd || !miniGameOption.CanSet) return;
            GameManager.Instance.TimerManager.SpendRemainTime(Time.deltaTime);
            UpdateTimerSliderColor(RemainTime);
            if (RemainTime <= 0f) EndMiniGame(false);
        }
    }
}
