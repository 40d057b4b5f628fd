/*
 * Runs the house-work mini game screen: a three-two-one-start countdown, a timer, a done-count
 * message and a filter on vitality changes. StartCountDown builds the countdown sequence and
 * awaits it. The sequence's last callback starts HouseGameManager, so the game only begins once
 * the countdown plays through. OpenUI subscribes the vitality filter to HouseManager, and CloseUI
 * unsubscribes it and kills the countdown. The two must be called in pairs, or the handler is
 * registered twice.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // 하우스 - 일거리 게임 UI
    public partial class HouseWorkUI : ClosableUI, IInitializable
    {
        [SerializeField]
        public GameObject _countDownPanel;
        [SerializeField]
        public Text _3Text;
        [SerializeField]
        public Text _2Text;
        [SerializeField]
        public Text _1Text;
        [SerializeField]
        public Text _startText;

        [SerializeField]
        public AudioClip _countDownClip;
        [SerializeField]
        public AudioClip _startClip;

        [Space(10f)]
        [SerializeField]
        public Text _doneText;
        [SerializeField]
        public Text _currentVitalityText;
        [SerializeField]
        public Text _maxVitalityText;
        [SerializeField]
        public HouseWorkTimer _timer;

        public Sequence _countDownSequence;

        #region Init
        public void Init()
        {
            _countDownPanel.SetActive(false);

            _3Text.gameObject.SetActive(false);
            _2Text.gameObject.SetActive(false);
            _1Text.gameObject.SetActive(false);
            _startText.gameObject.SetActive(false);

            // Default message until SetDoneCount replaces it with one that embeds the count.
            _doneText.text = "너무 많이 해볍였다...";
        }

        public void SetTimer(float value)
        {
            // Forwards to HouseWorkTimer.SetValue, which clamps the seconds, ticks and colors the
            // display.
            _timer.SetValue(value);
        }

        public void SetDoneCount(int count)
        {
            _doneText.text = $"이정도면.. 충분하겠지.. [{count}]";
        } 
        #endregion

        #region Open / Close
        public override UniTask OpenUI()
        {
            HouseManager.OnVitalityModifyRequest += OnVitalityModifyRequest;

            return base.OpenUI();
        }

        public override async UniTask CloseUI()
        {
            HouseManager.OnVitalityModifyRequest -= OnVitalityModifyRequest;

            if (_countDownSequence != null)
            {
                _countDownSequence.Kill();
            }

            // Waits until the killed countdown is no longer active. Kill without arguments does
            // not complete the sequence, so the trailing callbacks, including the one that starts
            // the game, do not run.
            await UniTask.WaitUntil(() => !_countDownSequence.IsActive() || _countDownSequence.IsComplete());
        }

        public override void OnCloseRequest()
        {
            if (!HouseGameManager.Exists)
            {
                return;
            }

            // During these statuses the close request is ignored; otherwise the house guide UI is
            // shown instead of closing.
            if (HouseGameManager.Instance.Status == HouseGameStatus.Running || HouseGameManager.Instance.Status == HouseGameStatus.HelpRequest || HouseGameManager.Instance.Status == HouseGameStatus.End)
            {
                return;
            }

            HouseGameManager.Instance.ShowHouseGuideUI();
        }
        #endregion

        #region CountDown
        public async UniTask StartCountDown()
        {
            var sequence = CreateCountDownSequence();

            await UniTask.WaitUntil(() => !sequence.IsActive() || sequence.IsComplete());
        }

        public Sequence CreateCountDownSequence()
        {
            var sequence = DOTween.Sequence();

            // The first step reactivates the panel and hides all four texts, so a replayed
            // countdown starts clean; it then plays the countdown sound.
            sequence.AppendCallback(() =>
            {
                _countDownPanel.SetActive(true);

                _3Text.gameObject.SetActive(false);
                _2Text.gameObject.SetActive(false);
                _1Text.gameObject.SetActive(false);
                _startText.gameObject.SetActive(false);

                _AudioManager.PlayPlayerSFX(_countDownClip);
            });

            sequence.Append(_3Text.gameObject.CreateShowSequence(0.75f));
            sequence.Join(_3Text.transform.DOPunchScale(Vector3.one * 0.1f, 0.5f));
            sequence.Append(_3Text.gameObject.CreateHideSequence(0.25f));

            sequence.Append(_2Text.gameObject.CreateShowSequence(0.25f));
            sequence.Join(_2Text.transform.DOPunchScale(Vector3.one * 0.1f, 0.5f));
            sequence.Append(_2Text.gameObject.CreateHideSequence(0.25f));

            sequence.Append(_1Text.gameObject.CreateShowSequence(0.25f));
            sequence.Join(_1Text.transform.DOPunchScale(Vector3.one * 0.1f, 0.5f));
            sequence.Append(_1Text.gameObject.CreateHideSequence(0.25f));

            // The start sound is tied to OnStart of the start text's show step, so it plays when
            // that step begins rather than together with the countdown sound.
            sequence.Append(_startText.gameObject.CreateShowSequence(0.25f).OnStart(() => _AudioManager.PlayPlayerSFX(_startClip)));
            sequence.Join(_startText.transform.DOPunchScale(Vector3.one * 0.25f, 0.4f));
            sequence.Append(_startText.gameObject.CreateHideSequence(0.25f));

            sequence.AppendCallback(() =>
            {
                _countDownPanel.SetActive(false);

                _3Text.gameObject.SetActive(false);
                _2Text.gameObject.SetActive(false);
                _1Text.gameObject.SetActive(false);
                _startText.gameObject.SetActive(false);
            });

            // Runs last, after the panel and texts are hidden.
            sequence.AppendCallback(() => HouseGameManager.Instance.Start());

            _countDownSequence = sequence;

            return sequence;
        } 
        #endregion

        #region Vitality
        public void OnVitalityModifyRequest(CostAmountModifyData data)
        {
            // The leader's changes pass unchanged. For anyone else, a loss is zeroed when
            // IsMostFriendliness holds, and a gain is zeroed when IsMostAged or IsMostFriendliness
            // holds. For example, a non-leader who is only most aged keeps a change of -5, but a
            // change of +3 becomes 0. A zero amount is never touched.
            if (!HouseManager.Instance.IsLeader)
            {
                if (data.Amount < 0 && HouseManager.Instance.IsMostFriendliness)
                {
                    data.Amount = 0;
                }
                else if (data.Amount > 0 && (HouseManager.Instance.IsMostAged || HouseManager.Instance.IsMostFriendliness))
                {
                    data.Amount = 0;
                }
            }
        }
        #endregion
    }
}
