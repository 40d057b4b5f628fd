/*
 * Counts refill presses. Each allowed press stops a refill that is still running, starts a new one
 * and adds one to the count. The game clears on reaching _needRefillCount. BeanRefillButton fills
 * its bubble image one step per refill, and BeanRefillManager keeps the bean choice panel and its
 * flag in step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RefillBean
{
    // Each press of the refill button pours beans into the hopper; a full hopper clears the game
    public partial class RefillBean
    {
        [SerializeField] public int _needRefillCount = 3;
        public int _refillCount;

        public void PushButton()
        {
            if (!Interactable) return;
            if (_isRefilling) StopRefill();
            Refill();
            _refillCount++;
            // With the default of 3, the third allowed press clears the game.
            if (_refillCount >= _needRefillCount) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            _refillCount = 0;
            _isRefilling = false;
            _beanRefillButton.ResetBubble();
        }
    }

    public partial class BeanRefillButton
    {
        [SerializeField] public Image _bubbleImage;
        /// <summary>
        /// At 1/3, three refills fill the bubble, and Min keeps fillAmount at 1 after that.
        /// </summary>
        [SerializeField] public float _bubbleStep = 1f / 3f;

        // The hopper fills up a step
        public void RefillBeanBubble()
        {
            if (_bubbleImage != null) _bubbleImage.fillAmount = Mathf.Min(1f, _bubbleImage.fillAmount + _bubbleStep);
        }

        public void ResetBubble()
        {
            if (_bubbleImage != null) _bubbleImage.fillAmount = 0f;
        }
    }

    // The bean choice shown while refilling
    public class BeanRefillManager
    {
        public static BeanRefillManager Instance { get; } = new();
        public GameObject _beanSelectPanel;
        public bool _isSelecting;

        public void SetActiveBeanSelectPanel(bool isActive)
        {
            _isSelecting = isActive;
            // The flag changes even when no panel is assigned.
            if (_beanSelectPanel != null) _beanSelectPanel.SetActive(isActive);
        }

        public void StopRefillBeanSelectCoroutine() => SetActiveBeanSelectPanel(false);
    }
}
