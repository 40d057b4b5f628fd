/*
 * Shows and adjusts one washer option: an icon, a slider for the current value, a second slider
 * marking the profit value, and a state icon and glow that turn green when the two match.
 * Init(RunWasher, id) must come first because Init(WasherOptionData) reads sprites from
 * _runWasher. Value changes go through WasherOptionData.AdjustValue, whose OnAdjustValue event
 * reruns CheckProfitValue. That check recolors the item, adds to the washer's finish gauge on a
 * match and raises OnProfitValue.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RunWasher
{
    public partial class WasherOptionItem : MonoBehaviour,
        IInitializable<RunWasher, WasherOptionID>,
        IInitializable<WasherOptionData>
    {
        [SerializeField] public Image _optionImage;
        [SerializeField] public Image _stateImage;
        [SerializeField] public Image _glowImage;

        [Space]
        [SerializeField] public Slider _valueSlider;
        [SerializeField] public Image _valueSliderFillImage;
        [SerializeField] public Slider _profitValueSlider;

        [Space]
        [SerializeField] public Button _increaseButton;
        [SerializeField] public Button _decreaseButton;

        [Space]
        [SerializeField] public AudioClip _buttonAudioClip;

        /// <summary>
        /// The glow is red off target and green on it; the slider fill is blue off target and green
        /// on it.
        /// </summary>
        public readonly Color NotProfitGlowColor = new Color(1f, 0f, 0f);
        public readonly Color ProfitGlowColor = new Color(0f, 1f, 0f);
        public readonly Color FlickerSliderColor = new Color(0f, 1f, 0f);
        public readonly Color NotProfitSliderColor = new Color(0f, 0f, 1f);
        public readonly Color ProfitSliderColor = new Color(0f, 1f, 0f);

        public RunWasher _runWasher;
        public WasherOptionData _washerOptionData;

        public Sequence _flickerSequence;

        public UnityEvent OnProfitValue;

        /************************************************************/
        // Init
        /************************************************************/

        public void Init(RunWasher runWasher, WasherOptionID washerOptionID)
        {
            _runWasher = runWasher;

            // Loads the data record for this ID into _washerOptionData, then reuses the data
            // overload.
            this.TryGetData(washerOptionID, out _washerOptionData);

            Init(_washerOptionData);
        }

        public void Init(WasherOptionData washerOptionData)
        {
            _washerOptionData = washerOptionData;

            _optionImage.SetSprite(_runWasher.GetWasherOptionSprite(_washerOptionData.Id));

            // Both sliders share the option's min and max, so the profit slider's handle marks the
            // value to reach.
            _valueSlider.SetSliderValue(_washerOptionData.Value,
                                        _washerOptionData.MinValue,
                                        _washerOptionData.MaxValue);

            _profitValueSlider.SetSliderValue(_washerOptionData.ProfitValue,
                                              _washerOptionData.MinValue,
                                              _washerOptionData.MaxValue);

            // Subscribes before the first check, so later AdjustValue calls keep the display in
            // step with the data.
            _washerOptionData.OnAdjustValue += CheckProfitValue;

            // Runs once at setup, so an option that starts on its profit value flickers and adds
            // to the gauge at once.
            CheckProfitValue();
        }

        /************************************************************/
        // Event
        /************************************************************/

        public void AdjustValue(int amount)
        {
            _washerOptionData.AdjustValue(amount);

            // Starts a shake that scales between 1 and 1.15 without awaiting it.
            this.ScaleWithDOTweenShake(Vector3.one, Vector3.one * 1.15f).Forget();
        }

        public bool IsProfitValue()
        {
            return _washerOptionData.Value == _washerOptionData.ProfitValue;
        }

        /************************************************************/
        // Washer Option
        /************************************************************/

        public void CheckProfitValue()
        {
            var isProfit = IsProfitValue();

            _stateImage.SetSprite(_runWasher.GetProfitStateSprite(isProfit));
            _glowImage.SetColor(isProfit ? ProfitGlowColor : NotProfitGlowColor);
            _valueSliderFillImage.SetColor(isProfit ? ProfitSliderColor : NotProfitSliderColor);

            if (isProfit == true)
            {
                // On a match, flickers the glow, tweens the value fill green and adds 7 to the
                // washer's finish gauge.
                _flickerSequence = this.ImageFadeFlicker(_glowImage, 0.3f, 0.5f);
                _flickerSequence.JoinImageColor(_valueSlider.fillRect.GetComponent<Image>(),
                                                FlickerSliderColor, 0.3f);
                _runWasher.AdjustFinishGauge(7f);
            }
            else
            {
                // Off target, stops any running flicker sequence.
                _flickerSequence.KillSequence();
            }

            // Raised on every check, whether or not the value matches.
            OnProfitValue.Invoke();
        }
    }
}
