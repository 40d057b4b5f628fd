/*
 * Drives a button image that shows one sprite when interactable and another when not. While
 * interactable, it pulses by looping a scale tween: wait 0.2 s, shrink to 0.95 over 0.8 s, then
 * grow back to 1 over 0.8 s, which is 1.8 s per pass. The pulse is killed when the button is
 * clicked or made non-interactable, and ending the highlight puts the scale back to one.
 * WasherOptionData only pairs a value with a profit value.
 */
using UnityEngine;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace Obmelia.PlayScene.MiniGame.RunWasher
{
    public partial class RunButton : AdvButton, IInitializable
    {
        [SerializeField]
        public Image _image;
        [SerializeField]
        public Sprite _interactableSprite;
        [SerializeField]
        public Sprite _notInteractableSprite;

        /// <summary>
        /// Built with auto-kill off, so it survives completion and can still be killed later from
        /// the setter or the click listener.
        /// </summary>
        public Sequence _clickSequence;

        public override bool Interactable
        {
            get => base.Interactable;
            set
            {
                base.Interactable = value;

                _image.sprite = value ? _interactableSprite : _notInteractableSprite;

                if (value)
                {
                    // Kill any running pulse before building a new one, so two loops never drive
                    // the same scale.
                    if (_clickSequence != null && _clickSequence.IsActive()) _clickSequence.Kill();

                    _clickSequence = DOTween.Sequence();

                    _clickSequence.SetAutoKill(false);

                    _clickSequence.AppendInterval(0.2f);
                    _clickSequence.Append(_image.transform.DOScale(0.95f, 0.8f));
                    _clickSequence.Append(_image.transform.DOScale(1f, 0.8f));

                    _clickSequence.SetLoops(-1);

                    _clickSequence.Play();

                    // The listener reads _clickSequence at the moment of the click, so it stops
                    // whichever pulse is current then.
                    onClick.AddListener(() =>
                    {
                        if (_clickSequence != null && _clickSequence.IsActive()) _clickSequence.Kill();
                    });
                }
                else
                {
                    if (_clickSequence != null && _clickSequence.IsActive()) _clickSequence.Kill();
                }
            }
        }

        public void Init()
        {
            Init(nameof(RunButton));
        }


        public override void SetHighlightState(bool isHighlight)
        {
            if (!isHighlight)
            {
                // Skipped while the not-interactable sprite is showing; otherwise a scale left
                // mid-pulse, such as 0.97, snaps back to 1.
                if (_image.sprite != _notInteractableSprite)
                {
                    _image.transform.localScale = Vector3.one;
                }
            }

            base.SetHighlightState(isHighlight);
        }
    }

    public partial struct WasherOptionData
    {
        public int Value;
        public int ProfitValue;

        public WasherOptionData(int value, int profitValue)
        {
            Value = value;
            ProfitValue = profitValue;
        }
    }
}
