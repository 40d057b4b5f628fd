using System;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // The throw button and the splash shown when a fish touches the bait
    public partial class FishingUI
    {
        [SerializeField] public ThrowingButton _throwingBtn;
        [SerializeField] public GameObject _effect;

        /// <summary>
        /// The splash is only switched on here.
        /// </summary>
        public void SetEffect() => _effect.SetActive(true);
    }

    // A button that runs onPressed when clicked
    public class ThrowingButton : Button
    {
        public Action onPressed;

        protected override void Awake()
        {
            base.Awake();
            // The listener is added once, in Awake. onPressed can be replaced later without
            // touching onClick.
            onClick.AddListener(() => onPressed?.Invoke());
        }
    }
}
