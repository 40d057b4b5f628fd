/*
 * Coordinates the kitchen pan's two forms, a clean NormalPan and a DirtyPan, and pushes its
 * interactable state into both. Using the purple ice-cream item swaps to the dirty pan and counts
 * the use, and finishing the gas-off mini-game swaps back. Init must run before Show, because
 * DirtyPan.Show reads this pan's IsUsing.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class Pan : SpotObject, IInitializable, ISubscriber, IPlayDataApply
    {
        [SerializeField] public NormalPan _normalPan;
        [SerializeField] public DirtyPan _pantyPan;
        
        public bool NeedTurnOff => GameManager.Instance.CurrentPlayData.IsTodayGameClear(MiniGameID.MINI_PAN_GAS_OFF) == false;
        public bool IsUsing => GameManager.Instance.CurrentPlayData.IsTodayGameClear(MiniGameID.GAME_SPAGHETTI);

        public override bool Interactable
        {
            get => base.Interactable;
            set
            {
                base.Interactable = value;

                // Both children receive the base field after the base setter has run. DirtyPan's
                // setter also resets its sprite and hides its bubble.
                _normalPan.Interactable = _interactable;
                _pantyPan.Interactable = _interactable;
            }
        }
        
        
        public void Init()
        {
            _pantyPan.Init(this);
        }

        public void ApplyPlayData()
        {
            Interactable = GameManager.Instance.CurrentPlayData.IsTodayHappening;
        }

        public void SubscribeObserver()
        {
            GameEventManager.Instance
                .Observe(GameEventID.OnItemUsed, (_, itemID, _) => HandleItemUsed((ItemID)itemID))
                .AddTo(this);
            GameEventManager.Instance
                .Observe(GameEventID.OnMiniGameEnd, (_, miniGameID, _) => HandleMiniGameEnd((MiniGameID)miniGameID))
                .AddTo(this);
        }


        public override void Show()
        {
            // Children are activated only when their scene reports not loaded. DirtyPan.Show then
            // sets its own Interactable from IsUsing again.
            Interactable = IsUsing == false;

            if (_normalPan.gameObject.scene.isLoaded == false)
                _normalPan.gameObject.SetActive(true);
            
            if (_pantyPan.gameObject.scene.isLoaded == false)
                _pantyPan.gameObject.SetActive(true);
            
            _pantyPan.Show();
        }

        public override void Hide()
        {
            Interactable = false;

            _pantyPan.Hide();
        }

        public void HandleItemUsed(ItemID itemID)
        {
            if (itemID != ItemID.ITEM_PANTAI_PURPLE_ICECREAM)
                return;

            // The counter lives in the play data and goes up once per use of this item. The
            // Interactable = true below overrides the value DirtyPan.Show has just set.
            ++ GameManager.Instance.CurrentPlayData.PlayDataModel.HomeModel.IdleningModel.PantyUsage;

            _normalPan.gameObject.SetActive(false);
            _pantyPan.gameObject.SetActive(true);
            _pantyPan.Show();
            Interactable = true;
        }

        public void HandleMiniGameEnd(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.MINI_PAN_GAS_OFF)
                return;

            Interactable = false;

            _normalPan.gameObject.SetActive(true);
            _pantyPan.gameObject.SetActive(false);
        }
    }
}
