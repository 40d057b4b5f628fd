/*
 * Runs a mini-game in which each environment item holds a counter that the player steps up or down
 * until it reaches a randomly drawn target. SetPoolEnvironment.Refresh fills the sprite tables
 * from the sprite cache and draws a target from 0 to 100 for each ID except Max. It shows that
 * target and starts each item at 0. Items write their value into ProfitEnvironmentValues. Once the
 * value reaches the target, an item locks its buttons, switches to the profit sprites, restarts a
 * colour flicker and calls CheckClear, which completes the game when every item is at target. The
 * context Init of an item must run before its data Init.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.SetPoolEnvironment
{
    public class PoolEnvironmentItem : MonoBehaviour, IInitializable<SetPoolEnvironment, PoolEnvironmentID>, IInitializable<PoolEnvironmentData>
    {
        [SerializeField]
        public Image _panelImage;
        [SerializeField]
        public Image _environmentImage;
        [Space]
        [SerializeField]
        public Button _increaseButton;
        [SerializeField]
        public Image _increaseButtonImage;
        [SerializeField]
        public Button _decreaseButton;
        [SerializeField]
        public Image _decreaseButtonImage;
        [SerializeField]
        public Text _amountText;
        [Space]
        [SerializeField]
        public AudioClip _buttonAudioClip;

        /// <summary>
        /// Text colours for the flicker: the amount starts in NotProfitTextColor, fades to
        /// FlickerTextColor, then fades to ProfitTextColor.
        /// </summary>
        public readonly Color FlickerTextColor = UnityColor.ColorFromHex(0xE3CB1D);
        public readonly Color NotProfitTextColor = UnityColor.ColorFromHex(0x242122);
        public readonly Color ProfitTextColor = UnityColor.ColorFromHex(0x9D0000);

        public SetPoolEnvironment _setPoolEnvironment;
        public PoolEnvironmentID _poolEnvironmentID;
        public PoolEnvironmentData _poolEnvironmentData;

        public Sequence _flickerSequence;

        /// <summary>
        /// Rebuilt on every Init(PoolEnvironmentData) call; it only has listeners while the value
        /// is at or above its target.
        /// </summary>
        public UnityEvent OnProfitValue;

        /// <summary>
        /// Must run before Init(PoolEnvironmentData), which reads sprites through
        /// _setPoolEnvironment.
        /// </summary>
        public void Init(SetPoolEnvironment setPoolEnvironment, PoolEnvironmentID poolEnvironmentID)
        {
            _setPoolEnvironment = setPoolEnvironment;

            _poolEnvironmentID = poolEnvironmentID;

            _environmentImage.sprite = _setPoolEnvironment.GetPoolEnvironmentSprite(_poolEnvironmentID, false);

            // Each click steps the value by exactly one, so an increasing value meets the target
            // exactly instead of jumping past it.
            _increaseButton.onClick.AddListener(() => AdjustValue(1));
            _decreaseButton.onClick.AddListener(() => AdjustValue(-1));
        }

        public void Init(PoolEnvironmentData poolEnvironmentData)
        {
            OnProfitValue.RemoveAllListeners();

            _poolEnvironmentData = poolEnvironmentData;

            _amountText.text = _poolEnvironmentData.Value.ToString();

            bool isProfit = IsProfitValue();
            // isProfit picks the panel and button sprites from the owner's bool-keyed tables; a
            // missing key logs an error and gives null.
            _panelImage.sprite = _setPoolEnvironment.GetPanelSprite(isProfit);
            _increaseButton.image.sprite = _decreaseButton.image.sprite = _setPoolEnvironment.GetButtonSprite(isProfit);



            // Reaching the target locks both buttons, so the value can no longer change. With a
            // target of 0, the item is already at target when Refresh starts it at 0, so it starts
            // locked.
            if (IsProfitValue())
            {
                _environmentImage.sprite = _setPoolEnvironment.GetPoolEnvironmentSprite(_poolEnvironmentID, true);
                _increaseButton.interactable = _decreaseButton.interactable = false;

                _flickerSequence = DOTween.Sequence();

                _flickerSequence.SetAutoKill(false);

                // Reset to the not-profit colour so the flicker always starts from the same
                // colour.
                _amountText.color = NotProfitTextColor;

                _flickerSequence.AppendInterval(0.5f);
                _flickerSequence.Append(_amountText.DOColor(FlickerTextColor, 1f));
                _flickerSequence.Append(_amountText.DOColor(ProfitTextColor, 1f));

                // The loop count covers the whole sequence, including the steps appended after
                // this call. Each pass is a 0.5 s wait, 1 s to the flicker colour, 1 s to the
                // profit colour and a final 0.5 s wait, 3 s in all, and the pass runs twice.
                _flickerSequence.SetLoops(2);
                _flickerSequence.AppendInterval(0.5f);

                var tweenElements = new Tween[3];

                tweenElements[0] = _panelImage.DOColor(Color.white, 0.5f);
                tweenElements[1] = _increaseButton.image.DOColor(Color.white, 0.5f);
                tweenElements[2] = _decreaseButton.image.DOColor(Color.white, 0.5f);

                // Join starts each colour tween together with the last appended 0.5 s wait, so the
                // panel and both buttons fade to white during that wait.
                _flickerSequence.Join(tweenElements[0]);
                _flickerSequence.Join(tweenElements[1]);
                _flickerSequence.Join(tweenElements[2]);

                OnProfitValue.AddListener(() =>
                {
                    // Rewind first, so a repeated invoke restarts the flicker from its beginning.
                    _flickerSequence.Rewind();
                    _flickerSequence.Play();
                });
                // Added after the flicker listener, so the flicker restarts before the clear check
                // runs.
                OnProfitValue.AddListener(_setPoolEnvironment.CheckClear);
            }
        }

        /// <summary>
        /// Clamps at zero: a value of 0 with amount -1 gives Mathf.Max(0, -1) = 0. The new value
        /// goes into the owner's shared table. Then Init(PoolEnvironmentData) refreshes the text,
        /// sprites and lock state and rebuilds OnProfitValue before it is invoked.
        /// </summary>
        public void AdjustValue(int amount)
        {
            Sound.UISound.PlayOneShot(_buttonAudioClip);

            _poolEnvironmentData.Value = Mathf.Max(0, _poolEnvironmentData.Value + amount);

            _setPoolEnvironment.ProfitEnvironmentValues[_poolEnvironmentID] = _poolEnvironmentData.Value;
            Init(_poolEnvironmentData);
            if (IsProfitValue()) OnProfitValue.Invoke();
        }

        public bool IsProfitValue()
        {
            // Uses >=, so any value at or above the target counts; for example, value 42 with
            // target 42 is true.
            return _poolEnvironmentData.Value >= _poolEnvironmentData.ProfitValue;
        }
    }

    public struct PoolEnvironmentData
    {
        public int Value;
        public int ProfitValue;

        public PoolEnvironmentData(int value, int profitValue)
        {
            Value = value;
            ProfitValue = profitValue;
        }
    }

    public partial class SetPoolEnvironment : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public Dictionary<PoolEnvironmentID, Text> _profitEnvironmentValueTexts;
        [SerializeField]
        public Dictionary<PoolEnvironmentID, PoolEnvironmentItem> _poolEnvironmentItems;
        [Space]
        [SerializeField]
        public Dictionary<PoolEnvironmentID, Sprite> _profitPoolEnvironmentSprites;
        [SerializeField]
        public Dictionary<PoolEnvironmentID, Sprite> _notProfitPoolEnvironmentSprites;
        [SerializeField]
        public Dictionary<bool, Sprite> _panelSprites;
        [SerializeField]
        public Dictionary<bool, Sprite> _buttonSprites;

        /// <summary>
        /// Current counter value per environment ID, seeded to 0 by Init and updated by each item's
        /// AdjustValue.
        /// </summary>
        public readonly Dictionary<PoolEnvironmentID, int> ProfitEnvironmentValues = new Dictionary<PoolEnvironmentID, int>();

        public override string Name => "SetPoolEnvironment";
        public override MiniGameType Type => MiniGameType.Normal;
        public override string GuideText => "올바른 온도와 Ph로 수질을 맞추세요!";

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            // PoolEnvironmentID.Max is skipped here and in Refresh, so it never gets an entry.
            foreach (PoolEnvironmentID environmentID in System.Enum.GetValues(typeof(PoolEnvironmentID)))
            {
                if (environmentID == PoolEnvironmentID.Max) continue;

                ProfitEnvironmentValues[environmentID] = 0;
            }
        }

        public Sprite GetPoolEnvironmentSprite(PoolEnvironmentID poolEnvironmentID, bool isProfit)
        {
            // Uses the indexer, so a missing ID throws KeyNotFoundException. The panel and button
            // lookups instead log an error and return null.
            return isProfit ? _profitPoolEnvironmentSprites[poolEnvironmentID] : _notProfitPoolEnvironmentSprites[poolEnvironmentID];
        }

        public Sprite GetPanelSprite(bool isProfit)
        {
            if (!_panelSprites.TryGetValue(isProfit, out var panelSprite))
            {
                Cache.LoggerResource.Error($"SetPoolEnvironment _panelSprites에 {isProfit.ToString()}은 포함되어 있지 않습니다.");

                return null;
            }

            return panelSprite;
        }
        public Sprite GetButtonSprite(bool isProfit)
        {
            if (!_buttonSprites.TryGetValue(isProfit, out var buttonSprite))
            {
                Cache.LoggerResource.Error($"SetPoolEnvironment _buttonSprites에 {isProfit.ToString()}은 포함되어 있지 않습니다.");

                return null;
            }

            return buttonSprite;
        }

        public void CheckClear()
        {
            // Clears only when every item in _poolEnvironmentItems is at or above its target; an
            // empty table also passes All. Completion runs inside the callback that closes the
            // flow chart view.
            if (_poolEnvironmentItems.All(keyValue => keyValue.Value.IsProfitValue()))
            {
                MiniGameCamera.CloseFlowChartView(() =>
                {
                    Sound.UISound.PlayOneShot(EndAudioClip);

                    Action(() => Util.GetNode<AnimatorNode>(AnimatorNodeID.Normal, node => node.Talk(1)));

                    Complete();
                });
            }
        }

        public bool Refresh()
        {
            // Tables are cleared first because Dictionary.Add throws on a duplicate key when
            // Refresh runs again.
            _profitPoolEnvironmentSprites!.Clear();
            _notProfitPoolEnvironmentSprites!.Clear();
            _panelSprites.Clear();
            _buttonSprites.Clear();

            foreach (PoolEnvironmentID environmentID in System.Enum.GetValues(typeof(PoolEnvironmentID)))
            {
                if (environmentID == PoolEnvironmentID.Max) continue;

                // Sprite names are the enum name plus _profit or _not_profit.
                var profitSprite = Cache.Sprite[SpriteUIID.MiniGame_SetPoolEnvironment][$"{environmentID.ToString()}_profit"];
                var notProfitSprite = Cache.Sprite[SpriteUIID.MiniGame_SetPoolEnvironment][$"{environmentID.ToString()}_not_profit"];

                _profitPoolEnvironmentSprites.Add(environmentID, profitSprite);
                _notProfitPoolEnvironmentSprites.Add(environmentID, notProfitSprite);
            }

            _panelSprites.Add(false, Cache.Sprite[SpriteUIID.MiniGame_SetPoolEnvironment]["panel_not_profit"]);
            _panelSprites.Add(true, Cache.Sprite[SpriteUIID.MiniGame_SetPoolEnvironment]["panel_profit"]);

            _buttonSprites.Add(false, Cache.Sprite[SpriteUIID.MiniGame_SetPoolEnvironment]["button_not_profit"]);
            _buttonSprites.Add(true, Cache.Sprite[SpriteUIID.MiniGame_SetPoolEnvironment]["button_profit"]);

            ProfitEnvironmentValues!.Clear();

            foreach (PoolEnvironmentID environmentID in System.Enum.GetValues(typeof(PoolEnvironmentID)))
            {
                if (environmentID == PoolEnvironmentID.Max) continue;

                const int PROFIT_ENVIRONMENT_NUMBER_MIN = 0;
                const int PROFIT_ENVIRONMENT_NUMBER_MAX = 100;

                // Random.Range with ints excludes its upper bound, so MAX + 1 gives targets from 0
                // to 100 inclusive.
                int randomProfitEnvironmentValue = Random.Range(PROFIT_ENVIRONMENT_NUMBER_MIN, PROFIT_ENVIRONMENT_NUMBER_MAX + 1);

                _profitEnvironmentValueTexts[environmentID].text = randomProfitEnvironmentValue.ToString();

                var poolEnvironmentItem = _poolEnvironmentItems[environmentID];

                // Context Init comes first, since the data Init reads sprites through the owner.
                poolEnvironmentItem.Init(this, environmentID);
                // Every item starts at 0 against its random target.
                poolEnvironmentItem.Init(new PoolEnvironmentData(PROFIT_ENVIRONMENT_NUMBER_MIN, randomProfitEnvironmentValue));
            }

            // Returns the base class's CanSet.
            return CanSet;
        }

    }

}
