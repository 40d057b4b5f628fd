/*
 * Runs a number-pad mini-game in which the player must key in a randomly chosen password that is
 * shown on screen. Init and Refresh reset the typed entry, draw a new target from
 * GetRandomPassword, hide both result panels and bind every number button to EnterNumber with its
 * dictionary key. EnterNumber builds the entry in _password and fills the matching text slot. When
 * the entry is as long as the slot list, it compares the entry with the target. A match ends the
 * game with a success signal; a mismatch shows the wrong panel and, once that panel closes, calls
 * Refresh to start a new round.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Doozy.Runtime.Signals;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.MiniGame.EnterPassword
{
    public partial class EnterPassword : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField] public GameObject _correctPanel;
        [SerializeField] public GameObject _wrongPanel;
        [SerializeField] public System.Collections.Generic.List<Text> _passwordTexts;
        [SerializeField] public Text _correctPasswordText;
        [SerializeField] public System.Collections.Generic.Dictionary<int, PasswordNumberButton> _numberButton;
        [Space]
        [SerializeField] public AudioClip _buttonAudioClip;
        [SerializeField] public AudioClip _wrongAudioClip;

        /// <summary>
        /// Digits typed so far this round, kept between EnterNumber calls and cleared by Init and
        /// Refresh.
        /// </summary>
        public string _password = string.Empty;      
        public string _correctPassword = string.Empty;

        public readonly Color WrongTextColor = new Color(1f, 0f, 0f, 0.1f);
        public readonly Color CorrectTextColor = new Color(0f, 1f, 0f, 0.1f);

        #region Properties

        public override string Name => "EnterPassword";

        public override MiniGameType Type => MiniGameType.EnterPassword;

        public override string GuideText => "Enter the password";

        #endregion

        #region Init

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            _password = string.Empty;
            _correctPassword = GetRandomPassword();

            _correctPanel.SetActive(false);
            _wrongPanel.SetActive(false);

            _passwordTexts.ForEach(text => MakeOpaque(text));
            // The dictionary key becomes the value the button passes to EnterNumber.
            _numberButton.ForEach(pair => pair.Value.Init(enterPassword: this, id: pair.Key));

            _correctPasswordText.text = $"PASSWORD: {_correctPassword.ToString()}";
        }

        #endregion

        #region Input

        /// <summary>
        /// Declared async void, so a click listener can call it without awaiting. Control returns
        /// to the caller at the first await while the result panel is up.
        /// </summary>
        public async void EnterNumber(int number)
        {
            // The click sound plays before the length check, so presses on a full entry are still
            // heard.
            Managers.Audio.PlayButtonSfx(_buttonAudioClip);

            // Hard cap of six characters. Any press after that changes nothing.
            if (_password.Length >= 6)
                return;

            // Appends the decimal text of number, so "12" followed by 7 becomes "127".
            _password += number;

            int passwordTextsCount = _passwordTexts.Count;

            for (int i = 0; i < passwordTextsCount; i++)
            {
                if (i < _password.Length)
                {
                    // Writes into the slot at index length - 1. The third digit goes into slot 2.
                    _passwordTexts[_password.Length - 1].text = number.ToString();
                    MakeOpaque(_passwordTexts[_password.Length - 1]);

                    // Completion is measured against the number of slots, not the six-character
                    // cap.
                    if (_password.Length == passwordTextsCount)
                    {
                        // Ordinal string comparison of the whole entry against the target.
                        if (_password == _correctPassword)
                        {
                            // The panel is activated by a tween callback one second after the last
                            // digit is entered.
                            DOTween.Sequence()
                                .AppendInterval(1f)
                                .AppendCallback(() =>
                                {
                                    _correctPanel.SetActive(true);
                                });

                            // First waits for the delayed activation, then waits until the panel
                            // is deactivated again.
                            await UniTask.WaitUntil(() => _correctPanel.activeSelf);
                            await UniTask.WaitUntil(() => !_correctPanel.activeSelf);

                            // Reports success on the "BackGround" signal stream before leaving the
                            // mini-game.
                            KISignal.SendWithParameters("BackGround", ("IsSuccess", true));

                            MiniGameHandler.ExitMiniGame();
                        }
                        else
                        {
                            Managers.Audio.PlaySfx(_wrongAudioClip);
                            
                            DOTween.Sequence()
                                .AppendInterval(1f)
                                .AppendCallback(() =>
                                {
                                    _wrongPanel.SetActive(true);
                                });

                            await UniTask.WaitUntil(() => _wrongPanel.activeSelf);
                            await UniTask.WaitUntil(() => !_wrongPanel.activeSelf);
                            // Starts a fresh round with a new target password.
                            Refresh();
                        }
                    }

                    break;
                }
                else
                {
                    MakeTransparent(_passwordTexts[_password.Length]);
                }
            }
        }

        #endregion

        #region Others

        /// <summary>
        /// Only alpha changes to 1; the text's RGB is kept. A null text is ignored.
        /// </summary>
        public void MakeOpaque(Text text)
        {
            if (text == null)
                return;

            text.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
        }

        /// <summary>
        /// Always returns true after resetting, including when the round was already clean.
        /// </summary>
        public bool Refresh()
        {
            _password = string.Empty;
            _correctPassword = GetRandomPassword();

            _correctPanel.SetActive(false);
            _wrongPanel.SetActive(false);

            _passwordTexts.ForEach(text => MakeTransparent(text));
            _numberButton.ForEach(pair => pair.Value.Init(enterPassword: this, id: pair.Key));

            _correctPasswordText.text = $"PASSWORD: {_correctPassword.ToString()}";

            return true;
        }

        /// <summary>
        /// Sets alpha to 0 while keeping RGB, which hides the slot without clearing its string.
        /// </summary>
        public void MakeTransparent(Text text)
        {
            if (text == null)
                return;

            text.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
        }

        #endregion
    }
}
