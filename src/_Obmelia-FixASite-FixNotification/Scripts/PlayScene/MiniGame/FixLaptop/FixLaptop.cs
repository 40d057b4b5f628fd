/*
 * Runs a number-ordering minigame on a panel of buttons. ResetButton rebinds each button to Press
 * and gives it a distinct random value from 1 to 9. Refresh walks the buttons in list order
 * through ClickButton, stops at the first whose ID differs from GetNextNumber(), and reports
 * success when _needNumber is zero. A failure reshuffles the buttons, applies the miss penalties
 * and plays an error animation that moves the panel out of view. Screen, loading and error tweens
 * are kept in Sequence fields so each can be killed before it is rebuilt.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FixLaptop
{
    public partial class FixLaptop : RepairMiniGameBase, IRefreshable
    {
        [SerializeField, Space] public GameObject        _buttonPanel;
        [SerializeField] public CanvasGroup     _buttonPanelCanvasGroup;
        [SerializeField] public RectTransform   _buttonParent;
        [SerializeField] public List<FixLaptopButton> _buttons;
        [SerializeField] public Image        _errorImage;
        
        [SerializeField, Space] public GameObject        _loadingPanel;
        [SerializeField] public CanvasGroup     _loadingPanelCanvasGroup;
        [SerializeField] public Image        _loadingImage;
        [SerializeField] public Slider       _loadingSlider;
        
        [SerializeField, Space] public AudioClip _successAudioClip;
        [SerializeField] public AudioClip _failAudioClip;
        
        /// <summary>
        /// Loading slider maximum during loading; StartLoading's completion sets the maximum to 7,
        /// and both Ready and ResetLoadingSlider set it back to this value.
        /// </summary>
        public const float MaxLoadingProgress = 2f;
        
        public Sequence _screenChangeSequence;
        public Sequence _loadingImageSequence;
        public Sequence _errorSequence;

        public int   _needNumber;
        public bool  _isLoading;
        public float _loadingProgress;
        
        public override string  Name        => "FixLaptop";
        public override MiniGameType Type        => MiniGameType.WiFiConnect;
        public override string GuideText    => "WiFi의 질문에 정확하게 답하고\n화면이 완전히 로드됐는지 확인하세요";
        public override bool CanSet => false;

        #region Public 메서드
        
        public override void Init(MiniGameID    miniGameID)
        {
            base.Init(miniGameID);
            
            ResetButton();
            
            ResetErrorImage();
            ResetLoadingSlider();
            
            // The panel starts at a y of Screen.height plus its own height, for example 1080 + 400
            // = 1480, the same spot PlayErrorSequence sends it back to.
            _buttonParent.anchoredPosition = new Vector2(0,
                                                         Screen.height
                                                       + _buttonParent.sizeDelta.y);
            _loadingSlider.value = 0f;
        }
        
        public override async UniTask Ready()
        {
            _mainScene.SetActive(false);
            _canvasGroup.alpha = 0f;
            _isLoading = false;
            _loadingProgress = 0f;
            _loadingSlider.maxValue = MaxLoadingProgress;
            
            UISoundConfig.SetConfig(_audioSource, _failAudioClip);
            
            _completeButton.interactable = miniGameOption.CanSet;
            _cancelButton.interactable   = true;
            _timerSlider.interactable    = miniGameOption.CanSet;
            _timerSlider.minValue        = 0f;
            _timerSlider.maxValue        = _startTime;
            
            // A leftover screen-change tween from the last round is killed, so it cannot keep
            // moving the panel after the new round starts.
            _screenChangeSequence.Kill();
            await base.Ready();

            await UniTask.WaitForSeconds(0.15f,
                                         cancellationToken: _cancellationTokenSource.Token);
            
            _mainScene.SetActive(true);
        }
        
        public override void EndMiniGameProcess()
        {
            // This leaves a new empty error sequence with auto-kill turned off, so it stays alive
            // after it completes.
            ResetErrorSequence().SetAutoKill(false);
            _completeButton.interactable = false;
            _cancelButton.interactable   = false;
            
            UISoundConfig.SetConfig(_audioSource, _successAudioClip);
            _audioSource.PlayOneShot(_successAudioClip);
        }

        #endregion

        #region 미니게임 인터페이스

        public void MiniGameLogic()
        {
            if (Refresh())
            {
                UpdateTimerSliderColor(_startTime);
                EndMiniGameProcess();
            }
            else
            {
                // The buttons are reshuffled before the penalties, so a failed attempt always
                // starts again from new values.
                ResetButton();
                
                scene.MainScene.HandyCleaner.AddHp(-HpDecreaseMissAmount);
                GameManager.Instance.TimerManager.SpendRemainTime(MissTimeSpend);
                UpdateHandlerMissCount(1);
                
                // The error animation is rebuilt from the current panel position and error color,
                // then restarted.
                PlayErrorSequence().Restart();
                ResetErrorSequence().Restart();
            }
        }

        #endregion
        
        #region 버튼 인터페이스
        
        public bool ClickButton(FixLaptopButton button)
        {
            // On a mismatch the error image is made transparent and its sequence killed, and the
            // button is left unchanged.
            if (button.ID != GetNextNumber())
            {
                ResetErrorImage();
                return false;
            }

            UISoundConfig.SetConfig(_audioSource, _click1AudioClip);
            _audioSource.PlayOneShot(_click1AudioClip);
            // Re-initializing rebinds the click handler and puts back the normal sprite, text
            // color and label.
            button.Init(this);
            return true;
        }
        
        public bool Refresh()
        {
            foreach (var button in _buttons)
            {
                // The walk stops at the first mismatch, so later buttons are never checked once
                // one is out of order.
                if (!ClickButton(button))
                    break;
            }

            return _needNumber == 0;
        }
        
        public void ResetButton()
        {
            foreach (var button in _buttons)
            {
                button.Init(this);
            }
            
            // Values are drawn without replacement, so a list of up to nine buttons gets distinct
            // values. A tenth button would index an empty list and throw.
            var list = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            
            foreach (var button in _buttons)
            {
                // choose a random index within the remaining list
                int index = Random.Range(0, list.Count);
                
                // assign the corresponding value and remove it from the list
                button.Init(list[index]);
                list.RemoveAt(index);
            }
        }
        #endregion

        #region Private 메서드
        
        public void OnEnable()
        {
            // Clicks and raycasts reach the button panel only while this component is enabled.
            _buttonPanelCanvasGroup.interactable   = true;
            _buttonPanelCanvasGroup.blocksRaycasts = true;
        }

        public void OnDisable()
        {
            _buttonPanelCanvasGroup.interactable   = false;
            _buttonPanelCanvasGroup.blocksRaycasts = false;
        }
        
        public void ResetLoadingSlider()
        {
            _loadingSlider.minValue = 0f;
            _loadingSlider.maxValue = MaxLoadingProgress;
            _loadingSlider.value    = 0f;
        }
        
        public void ResetErrorImage()
        {
            // Only the alpha is cleared to 0; the white color channels are also what
            // PlayErrorSequence keeps.
            _errorImage.color = new Color(1, 1, 1, 0);
            _errorSequence.Kill();
        }

        public bool IsButtonsSorted()
        {
            for (var i = 0; i < _buttons.Count; i++)
            {
                // True when the button at index i holds i + 1, for example IDs 1, 2, 3 in that
                // order; an empty list also gives true.
                if (!_buttons[i].ID.Equals(i + 1))
                    return false;
            }

            return true;
        }

        public async void ShowButtons()
        {
            // The whole canvas fades to fully opaque over 0.1 s while the buttons are moved below.
            _ = DOTween.To(() => _canvasGroup.alpha,
                           x => _canvasGroup.alpha = x,
                           1f,
                           0.1f);
            
            for (var i = 0; i < _buttons.Count; i++)
            {
                UISoundConfig.SetConfig(_audioSource, _click1AudioClip);
                _audioSource.PlayOneShot(_click1AudioClip);

                // Each step moves the panel by half its height over 0.25 s, then by half its
                // height plus its current y. For example, height 400 from y 0 goes to 200 and then
                // to 600. With a 0.1 s wait between buttons, the steps overlap, and each target
                // comes from the position when that tween is built.
                var moveY = _buttonParent.sizeDelta.y / 2;

                DOTween.To(() => _buttonParent.anchoredPosition,
                           x => _buttonParent.anchoredPosition = x,
                           new Vector2(_buttonParent.anchoredPosition.x,
                                       _buttonParent.anchoredPosition.y + moveY),
                           0.25f).OnComplete(() =>
                                              {
                                                  moveY = _buttonParent.sizeDelta.y   / 2 
                                                        + _buttonParent.anchoredPosition.y;
                                                  
                                                  DOTween.To(() => _buttonParent.anchoredPosition,
                                                             x => _buttonParent.anchoredPosition = x,
                                                             new Vector2(_buttonParent.anchoredPosition.x,
                                                                         _buttonParent.anchoredPosition.y
                                                                       + moveY),
                                                             0.25f);
                                              });
                
                _loadingSlider.value = 0;
                await UniTask.WaitForSeconds(0.1f,
                                             cancellationToken: _cancellationTokenSource.Token);
            }
            
            // A final 0.3 s pause after the last button; the caller cannot await it, since this
            // method returns void.
            await UniTask.WaitForSeconds(0.3f,
                                         cancellationToken: _cancellationTokenSource.Token);
        }

        public Sequence StartLoading()
        {
            _screenChangeSequence = DOTween.Sequence();
            // The fill always lasts 2 s. It tweens to the slider's maximum at the moment the tween
            // is built.
            _screenChangeSequence.Append(DOTween.To(() => _loadingSlider.value,
                                                    x => _loadingSlider.value = x,
                                                    _loadingSlider.maxValue,
                                                    2.0f)
                                                .OnComplete(() =>
                                                            {
                                                                // On completion loading is marked done, the slider
                                                                // is zeroed with a maximum of 7, and the loading
                                                                // panel is hidden.
                                                                _isLoading = false;
                                                                _loadingSlider.value = 0;
                                                                _loadingSlider.maxValue = 7;
                                                                _loadingSlider.value = 0;
                                                                _loadingPanel.SetActive(false);
                                                            }));
            return _screenChangeSequence;
        }

        public void RestartLoading()
        {
            _isLoading = true;

            _loadingImageSequence.Kill();
            FlickerLoadingImage();

            if (_isLoading)
                StartLoading();
        }
        
        public async void FlickerLoadingImage()
        {
            // Random.Range(1, 4) with ints gives 1, 2 or 3, so the delay is 0.1, 0.2 or 0.3 s and
            // is used both before and after the flash.
            var time = Random.Range(1, 4) / 10f;
            
            await UniTask.WaitForSeconds(time,
                                         cancellationToken: _cancellationTokenSource.Token);
            var alpha = Random.Range(0.5f, 0.8f);
            // Only alpha changes between the flash and the reset; the tint channels stay the same,
            // and the flash alpha is a random value from 0.5 to 0.8.
            _loadingImage.color = new Color(1f, 119 / 255f, 119 / 255f, alpha);
            
            await UniTask.WaitForSeconds(time,
                                         cancellationToken: _cancellationTokenSource.Token);
            _loadingImage.color = new Color(1f, 119 / 255f, 119 / 255f, 0f);
        }

        public Sequence PlayErrorSequence()
        {
            _screenChangeSequence?.Kill();
            
            _screenChangeSequence = DOTween.Sequence();
            // The first step holds the panel at its current position for 0.25 s. It is joined with
            // a 0.5 s fade of the error image to alpha 0.3, so the step lasts 0.5 s.
            _screenChangeSequence.Append(DOTween.To(() => _buttonParent.anchoredPosition,
                                                    x => _buttonParent.anchoredPosition = x,
                                                    new Vector2(_buttonParent.anchoredPosition.x,
                                                                _buttonParent.anchoredPosition.y),
                                                    0.25f))
                                 .Join(DOTween.To(() => _errorImage.color,
                                                  x => _errorImage.color = x,
                                                  new Color(_errorImage.color.r,
                                                            _errorImage.color.g,
                                                            _errorImage.color.b,
                                                            0.3f),
                                                  0.5f))
                                 .Append(DOTween.To(() => _buttonParent.anchoredPosition,
                                                    x => _buttonParent.anchoredPosition = x,
                                                    new Vector2(_buttonParent.anchoredPosition.x,
                                                                Screen.height
                                                              + _buttonParent.sizeDelta.y),
                                                    0.5f))
                                 .Join(DOTween.To(() => _errorImage.color,
                                                  x => _errorImage.color = x,
                                                  new Color(_errorImage.color.r,
                                                            _errorImage.color.g,
                                                            _errorImage.color.b,
                                                            0f),
                                                  0.5f));
            return _screenChangeSequence;
        }

        public Sequence ResetErrorSequence()
        {
            _errorSequence?.Kill();

            // The assignment returns the new sequence, so callers can restart it or change its
            // settings directly.
            return _errorSequence = DOTween.Sequence();
        }
        #endregion
    }
}
