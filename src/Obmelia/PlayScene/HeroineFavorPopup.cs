/*
 * Animates a favour gauge. ShowPopup sets the slider range to LimitLow..Limit, starts at From and
 * tweens to To over _fillDuration while the label follows the rounded value. Init and HidePopup
 * kill a running tween and hide the panel.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // Favour popup: the gauge fills from the old favour to the new one within the current favour level's range
    public class HeroineFavorPopup : MonoBehaviour, IInitializable
    {
        [SerializeField] public GameObject _mainPanel;
        [SerializeField] public Slider _favorSlider;
        [SerializeField] public Text _favorText;
        [SerializeField] public float _fillDuration = 1f;

        public Sequence _sequence;

        public void Init()
        {
            _sequence?.Kill();
            _mainPanel?.SetActive(false);
        }

        public async UniTask ShowPopup(HeroineFavorPopupData data)
        {
            gameObject.SetActive(true);
            _mainPanel?.SetActive(true);

            _favorSlider.minValue = data.LimitLow;
            _favorSlider.maxValue = data.Limit;
            _favorSlider.value = data.From;
            _favorText.text = $"{data.From}/{data.Limit}";

            _sequence = DOTween.Sequence().Append(DOTween.To(() => _favorSlider.value, value =>
            {
                _favorSlider.value = value;
                // Rounded on each tween step: with From 20, To 40 and Limit 50, the label climbs
                // from 20/50 to 40/50 during the fill.
                _favorText.text = $"{Mathf.RoundToInt(value)}/{data.Limit}";
            }, data.To, _fillDuration));

            await _sequence.AsyncWaitForCompletion();
            // Set after completion so the label shows To exactly, whatever rounding the tween
            // steps produced.
            _favorText.text = $"{data.To}/{data.Limit}";
        }

        public void HidePopup()
        {
            _sequence?.Kill();
            _mainPanel?.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
