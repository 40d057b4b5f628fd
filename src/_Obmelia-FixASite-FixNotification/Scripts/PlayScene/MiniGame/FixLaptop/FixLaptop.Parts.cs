using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.FixLaptop
{
    // The laptop's Wi-Fi: after the loading bar, click the number buttons from 1 up. The last one connects (clear);
    // a wrong number flickers the error screen, costs vitality and time, deals new numbers and reconnects.
    public partial class FixLaptop
    {
        [SerializeField] public AudioClip _click1AudioClip;
        public bool _isConnecting;

        public int GetNextNumber() => _needNumber;

        // A right number: the button is done, the next number is wanted (none after the last)
        public void PressButton(FixLaptopButton button)
        {
            button._image.sprite = button._doneSprite;
            button._text.color = button._doneTextColor;
            _needNumber = _needNumber >= _buttons.Count ? 0 : _needNumber + 1;
        }

        // New numbers were dealt: they show on the buttons, 1 is wanted first
        public void ShowNumbers()
        {
            _needNumber = 1;
            foreach (var button in _buttons) button._text.text = button.ID.ToString();
        }

        public void Press(FixLaptopButton button)
        {
            if (!Interactable || _isConnecting) return;
            if (ClickButton(button))
            {
                PressButton(button);
                if (!Refresh()) return;
            }
            Submit();
        }

        public override void Submit()
        {
            if (!Interactable || _isConnecting) return;
            MiniGameLogic();
            if (Refresh()) ClearMiniGame();
            else Connect().Forget();
        }

        // The Wi-Fi (re)connects: the loading bar runs, then the number buttons come up
        public async UniTask Connect()
        {
            _isConnecting = true;
            await UniTask.WaitWhile(() => _screenChangeSequence.IsPlaying());
            _loadingPanel.SetActive(true);
            RestartLoading();
            await UniTask.WaitWhile(() => _isLoading);
            ShowNumbers();
            ShowButtons();
            _isConnecting = false;
        }

        public override Sequence ShowSequence() => base.ShowSequence().OnComplete(() => Connect().Forget());
    }
}
