/*
 * Sets up the washer game's options. Each play draws a wanted value per option from 1 to
 * _optionMaxValue and re-inits that option's item. GetWasherOptionData builds fresh data from 0
 * and the drawn value, bounded from 0 to the max. AdjustValue clamps every change and raises
 * OnAdjustValue, and the run button keeps the texts for running and for idle.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.MiniGame.RunWasher
{
    // Set each option (temperature, rinse, spin, time) to the value the display asks for, then press Run
    public partial class RunWasher
    {
        [SerializeField] public int _optionMaxValue = 5;
        public float _finishGauge;

        /// <summary>
        /// A new struct is built on every call from 0 and the drawn value, with 0 standing in for
        /// an option that has no draw yet.
        /// </summary>
        public WasherOptionData GetWasherOptionData(WasherOptionID id) =>
            new(0, ProfitOptionValues.TryGetValue(id, out var profit) ? profit : 0) { Id = id, MinValue = 0, MaxValue = _optionMaxValue };

        // The display's finish gauge grows with every option set right
        public void AdjustFinishGauge(float amount) => _finishGauge += amount;

        public override void ResetForPlay()
        {
            _finishGauge = 0f;
            foreach (var pair in _washerOptionItems)
            {
                // Integer Random.Range excludes its upper bound, hence the +1: with a max of 5 the
                // wanted value is 1 to 5 and never 0.
                ProfitOptionValues[pair.Key] = Random.Range(1, _optionMaxValue + 1);
                pair.Value.Init(this, pair.Key);
            }
        }
    }

    public partial class WasherOptionItem
    {
        public bool TryGetData(WasherOptionID id, out WasherOptionData data)
        {
            data = _runWasher.GetWasherOptionData(id);
            // data is filled even when this returns false, because the lookup falls back to 0.
            return _runWasher.ProfitOptionValues.ContainsKey(id);
        }

        public async UniTask ScaleWithDOTweenShake(Vector3 from, Vector3 to)
        {
            AudioManager.Instance.PlaySE(_buttonAudioClip);
            // Snaps to the target scale at once, then tweens back to `from` over 0.15 s; the await
            // ends when that tween completes.
            transform.localScale = to;
            await transform.DOScale(from, 0.15f).AsyncWaitForCompletion();
        }
    }

    public partial struct WasherOptionData
    {
        public WasherOptionID Id;
        public int MinValue;
        public int MaxValue;
        public event Action OnAdjustValue;

        public void AdjustValue(int amount)
        {
            // With Value 4, amount +3 and max 5 the result is 5; with Value 0 and amount -1 it
            // stays at 0.
            Value = Mathf.Clamp(Value + amount, MinValue, MaxValue);
            OnAdjustValue?.Invoke();
        }
    }

    // The run button shows what the washer does (running or ready to start)
    public partial class RunButton
    {
        [SerializeField] public Text _label;
        public string _onText;
        public string _offText;

        public UnityEvent onClick => OnClick;

        public void Init(string text)
        {
            if (_label != null) _label.text = text;
        }

        public void SetTextOnAction(string text) => _onText = text;

        /// <summary>
        /// Unlike the on text, the off text is shown on the label right away.
        /// </summary>
        public void SetTextOffAction(string text)
        {
            _offText = text;
            Init(text);
        }
    }
}
