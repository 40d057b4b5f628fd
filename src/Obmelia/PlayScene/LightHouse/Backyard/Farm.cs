/*
 * Farm is one plot whose growth state depends on a shared FarmHandler and its farm data: the
 * current item, the bloom list and the associated items. Init must run before SubscribeObserver or
 * RefreshTimely, because both read through _farmHandler. SubscribeObserver listens for inventory
 * updates on the current item. It crossfades the handler's current item farm to the bloom or
 * unbloom sprite, locks this farm during the fade and refreshes afterward. RefreshTimely
 * recomputes whether this plot can be clicked from its FarmID, the lighthouse cleaning state and
 * the inventory, and sets the grow bubble to match. A click sends a Grow view update with this
 * plot's ID to the handler's model.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public partial class Farm : SpotObject, IInitializable<FarmHandler, FarmID>, ISubscriber, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// The sprite shown normally. During a swap it fades out while _swapSpriteRenderer fades in
        /// over it.
        /// </summary>
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SpriteRenderer _swapSpriteRenderer;
        [Space]
        [SerializeField] public GameObject _canGrowBubble;
        /// <summary>
        /// RefreshTimely always hides this.
        /// </summary>
        [SerializeField] public GameObject _canGetBubble;
        
        public bool _interactable;
        /// <summary>
        /// This is killed at the start of each matching inventory update.
        /// </summary>
        public Sequence _swapSequence;
        
        public FarmHandler _farmHandler;
        public FarmID ID { get; set; }

        public override bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        /// <summary>
        /// This only stores references. Subscription and refresh are separate calls that need these
        /// values to be set first.
        /// </summary>
        public void Init(FarmHandler farmHandler, FarmID id)
        {
            _farmHandler = farmHandler;
            ID = id;
        }
        
        public void SubscribeObserver()
        {
            // Every subscribed farm receives every inventory update. The ID check below lets only
            // the current item pass.
            EventManager.ItemUpdateNotifier.Subscribe(
                EventTrigger.TriggerType.OnInventoryUpdate, (itemID) =>
                                                            {
                                                                if (!itemID.Equals(_farmHandler._farmData.CurrentItemID)) return;
                                                                
                                                                // Any swap sequence stored on this farm is killed
                                                                // before a new crossfade is set up.
                                                                _swapSequence.KillAndClear();
                                                                
                                                                (_farmHandler._farmData.BloomItemList.Contains(_farmHandler._farmData.CurrentItemID) ? _farmHandler._farmData.CurrentItemID.BloomSprite() : _farmHandler._farmData.CurrentItemID.UnbloomSprite()).To((currentItemSprite) =>
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            // With no sprite, only the current item farm's swap
                                                                                                                                                                                                                                            // renderer is made transparent, and no sequence is
                                                                                                                                                                                                                                            // created, so Interactable is not changed.
                                                                                                                                                                                                                                            if (currentItemSprite == null)
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                _farmHandler._currentItemFarm._swapSpriteRenderer.color = Color.clear;
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                // The renderers and sequence below belong to the
                                                                                                                                                                                                                                                // handler's current item farm, but the Interactable
                                                                                                                                                                                                                                                // and TimelyRefreshes calls in the callbacks act on
                                                                                                                                                                                                                                                // this farm.
                                                                                                                                                                                                                                                _farmHandler._currentItemFarm._swapSpriteRenderer.sprite = currentItemSprite;
                                                                                                                                                                                                                                                _farmHandler._currentItemFarm._swapSpriteRenderer.color = Color.clear;
                                                                                                                                                                                                                                                _farmHandler._currentItemFarm._swapSpriteRenderer.enabled = true;
                                                                                                                                                                                                                                                // Main fades to 0 while swap fades to 1 over 2s.
                                                                                                                                                                                                                                                // Main then takes the new sprite, and both alphas
                                                                                                                                                                                                                                                // snap back with zero-length fades. A 2s and a 0.5s
                                                                                                                                                                                                                                                // interval follow before the end.
                                                                                                                                                                                                                                                _farmHandler._currentItemFarm._swapSequence = DOTween.Sequence(transform)
                                                                                                                                                                                                                                                    .Append(_farmHandler._currentItemFarm._spriteRenderer.DOFade(0f, 2f))
                                                                                                                                                                                                                                                    .Join(_farmHandler._currentItemFarm._swapSpriteRenderer.DOFade(1f, 2f))
                                                                                                                                                                                                                                                    .AppendCallback(() => _farmHandler._currentItemFarm._spriteRenderer.sprite = currentItemSprite)
                                                                                                                                                                                                                                                    .Append(_farmHandler._currentItemFarm._spriteRenderer.DOFade(1f, 0f))
                                                                                                                                                                                                                                                    .Join(_farmHandler._currentItemFarm._swapSpriteRenderer.DOFade(0f, 0f))
                                                                                                                                                                                                                                                    .AppendInterval(2f)
                                                                                                                                                                                                                                                    .OnStart(() => Interactable = false)
                                                                                                                                                                                                                                                    .OnKill(() =>
                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                Interactable = true;
                                                                                                                                                                                                                                                                _farmHandler._currentItemFarm.TimelyRefreshes.Add(_farmHandler._currentItemFarm);
                                                                                                                                                                                                                                                                _farmHandler._currentItemFarm.RefreshTimely();
                                                                                                                                                                                                                                                            })
                                                                                                                                                                                                                                                    .OnComplete(() =>
                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                    Interactable = true;
                                                                                                                                                                                                                                                                    _farmHandler._currentItemFarm.TimelyRefreshes.Add(_farmHandler._currentItemFarm);
                                                                                                                                                                                                                                                                    _farmHandler._currentItemFarm.RefreshTimely();
                                                                                                                                                                                                                                                                })
                                                                                                                                                                                                                                                    .AppendInterval(0.5f)
                                                                                                                                                                                                                                                    .SetTarget(transform);
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                        });
                                                            });
        }

        public void RefreshTimely()
        {
            // the lighthouse's cleaning state, read from its saved data (the sectors may not be built)
            bool OutsideCompleted() => DataRepositoryManager.Instance.GetLighthouseCleaningData().CleanCompleted;
            // Uses the same saved cleaning flag as OutsideCompleted, so Vegetable and Item unlock
            // on the same condition as Berry.
            bool InsideCompleted() => OutsideCompleted();
            bool InventoryContainedItem()
            {
                // For an item not in the bloom list, the answer is whether the inventory holds the
                // current item itself.
                if (!_farmHandler._farmData.BloomItemList.Contains(_farmHandler._farmData.CurrentItemID))
                    return PlayerStateSystem.Instance.PlayerInventory.GetItem(_farmHandler._farmData.CurrentItemID, out _);

                // For a blooming item, only positive amounts of the associated items count. With
                // amounts 2, 0 and -1 the sum is 2, so the check passes.
                int itemAmount = 0;
                _farmHandler._farmData.AssociatedItemList.ForEach(item => { if (PlayerStateSystem.Instance.PlayerInventory.GetItem(item, out int amount)) itemAmount += amount > 0 ? amount : 0; });
                return itemAmount > 0;
            }
            
            // The plot needs its ID gate, or a blooming current item, and also the inventory
            // check. For example, Berry before cleaning completes with a non-blooming item is
            // false whatever the inventory holds, while Apple holding the current item is true.
            _interactable = ((ID == FarmID.Apple) || 
                             ((ID == FarmID.Berry) && OutsideCompleted()) || 
                             ((ID == FarmID.Vegetable) && InsideCompleted()) || 
                             ((ID == FarmID.Item) && (OutsideCompleted() || InsideCompleted())) || 
                             _farmHandler._farmData.BloomItemList.Contains(_farmHandler._farmData.CurrentItemID)) &&
                            InventoryContainedItem();

            // The grow bubble needs _interactable plus one of these: a blooming item, small
            // fertilizer for any plot but Apple, or big fertilizer for Berry, Vegetable or Item.
            // For Apple the small fertilizer lookup is skipped entirely.
            _canGrowBubble.SetActive(_interactable && (_farmHandler._farmData.BloomItemList.Contains(_farmHandler._farmData.CurrentItemID) ||
                                                       (ID != FarmID.Apple && 
                                                        PlayerStateSystem.Instance.PlayerInventory.GetItem(ItemID.FertilizerSmall, out int smallAmount) && smallAmount > 0) || 
                                                       ((ID == FarmID.Berry || ID == FarmID.Vegetable || ID == FarmID.Item) && 
                                                        PlayerStateSystem.Instance.PlayerInventory.GetItem(ItemID.FertilizerBig, out int bigAmount) && bigAmount > 0)));
            _canGetBubble.SetActive(false);
        }
        
        /// <summary>
        /// Hover feedback appears only while interactable, but leaving always clears it, so a plot
        /// locked mid-hover does not stay highlighted.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData) { if (_interactable) { _spriteOutline.TurnOn(); _highlight.SetActive(true); } }
        public void OnPointerExit(PointerEventData eventData) { _spriteOutline.TurnOff(); _highlight.SetActive(false); }
        /// <summary>
        /// The click does not test _interactable. It always sends the Grow flag and this plot's ID
        /// to the handler's model.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => _farmHandler.Model.UpdateView(ViewFlag.Grow, ID);
    }
}
