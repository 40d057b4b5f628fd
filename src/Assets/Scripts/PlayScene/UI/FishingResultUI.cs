/*
 * Plays the catch reveal: a dim fade, a short fish-drop on the quay panel, then the result card.
 * The open sequence's completion runs ShowQuay, which swaps the panels and starts the result
 * sequence. That sequence sets _state to Showing, and only then does OpenUI return. CloseUI clears
 * _state, fades out, and waits for the close sequence to null _sequence. All of these share
 * _sequence, so the ExitTweenSeq methods complete whichever sequence it holds at the time.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class FishingResultUI : ClosableUI, IInitializable, IInitializable<FishID>, ILocalizable, ITimelyRefresh
    {
        public enum State { None = -1, Showing = 1 }

        [SerializeField] public GameObject _mainPanel;
        [SerializeField] public Image _dimImage;

        [Space]
        [SerializeField] public TimelyRefreshUI[] _timelyRefreshUIs;

        [Space]
        [SerializeField] public CanvasGroup _quayCanvasGroup;
        [SerializeField] public GameObject _quayPanel;
        [SerializeField] public Image _quayFishImage;
        [SerializeField] public AudioClip _fishFallAudioClip;

        [Space]
        [SerializeField] public CanvasGroup _resultCanvasGroup;
        [SerializeField] public GameObject _resultPanel;
        [SerializeField] public Text _getText;
        [SerializeField] public Image _badgeImage;
        [SerializeField] public Image _fishImage;
        [SerializeField] public Text _fishNameText;
        [SerializeField] public Text _fishDescriptionText;
        [SerializeField] public Button _closeButton;
        [SerializeField] public Text _closeButtonText;
        [SerializeField] public AudioClip _showResultAudioClip;


        /// <summary>
        /// Holds the latest open, result or close sequence; of these, only the close sequence's
        /// completion sets it to null, which CloseUI polls for.
        /// </summary>
        public Sequence _sequence;
        /// <summary>
        /// Showing lasts from the end of the result fade until TweenSeqClose, and close requests
        /// are ignored outside it.
        /// </summary>
        public State _state = State.None;


        public void Init()
        {
            for (int i = 0; i < _timelyRefreshUIs.Length; i++)
            {
                _timelyRefreshUIs[i].Init();
            }

            SoundManager.Master.PreLoad(_fishFallAudioClip, _showResultAudioClip);
        }
        public void Init(FishID fishID)
        {
            // The path is built from the FishID's name; Resources.Load returns null if no sprite
            // exists there.
            _fishImage.sprite = Resources.Load<Sprite>($"Sprites/Fish/Card/card_fish_{fishID}");
        }
        public async UniTask ApplyLocalizeData()
        {
            _getText.text = TextManager.GetText("$FISHING_RESULT_GET");
            _closeButtonText.text = TextManager.GetText("$BUTTON_SHOW_IN_ALBUM");
            await UniTask.CompletedTask;
        }
        public override async UniTask OpenUI()
        {
            await base.OpenUI();

            // Opaque black here is why the open fade ends at alpha 0.7: TweenSeqOpen reads this
            // alpha of 1 and tweens to 1 × 0.7.
            _dimImage.color = Color.black;
            _dimImage.gameObject.SetActive(true);

            _quayPanel.SetActive(true);
            _resultPanel.SetActive(false);
            _mainPanel.SetActive(true);

            _sequence = TweenSeqOpen();
            _sequence.Play();
            
            // Returns only after the dim fade, the fish drop and the result fade have all run.
            await UniTask.WaitUntil(() => _state == State.Showing);
        }
        public override async UniTask CloseUI()
        {
            await base.CloseUI();
            _sequence = TweenSeqClose();
            _sequence.Play();
            // Released by the close sequence's OnComplete, which nulls _sequence after hiding the
            // main panel.
            await UniTask.WaitUntil(() => _sequence == null);
            _sequence = null;
        }
        public override void OnCloseRequest()
        {
            // Before the result is up, requests do nothing; afterwards they go to the scene's
            // SeaFishingUI, which pauses and tries to cancel fishing.
            if (_state == State.Showing)
                FindObjectOfType<SeaFishingUI>().OnCloseRequest();
        }
        public void RefreshTimely()
        {
            foreach (TimelyRefreshUI ui in _timelyRefreshUIs)
            {
                ui.RefreshTimely();
            }
        }
        public Sequence TweenSeqOpen()
        {
            float originalDimImageAlpha = _dimImage.color.a;

            // Starts from transparent and sets the quay group's alpha back to 1 for this run.
            _dimImage.SetAlpha(0);
            _quayCanvasGroup.SetAlpha(1);
            _mainPanel.SetActive(true);

            _sequence = DOTween.Sequence();
            _sequence.Join(DOTween.To(() => _dimImage.color.a, (a)=>_dimImage.color=new Color(0,0,0,a), originalDimImageAlpha * 0.7f, 0.25f));
            // Completing this early through ExitTweenSeqOpen starts the quay animation at once.
            _sequence.OnComplete(() => ShowQuay());

            return _sequence;
        }
        public void ExitTweenSeqOpen()
        {
            _sequence.Complete();
        }
        public Sequence TweenSeqClose()
        {
            // Cleared first so that OnCloseRequest ignores requests while the screen is closing.
            _state = State.None;

            float originalDimImageAlpha = _dimImage.color.a;

            _sequence = DOTween.Sequence();
            _sequence.Join(DOTween.To(() => _dimImage.color.a, (a) => _dimImage.color = new Color(0, 0, 0, a), 0, 0.25f)).OnKill(() => _dimImage.SetAlpha(originalDimImageAlpha));
            _sequence.Join(_resultCanvasGroup.Fade(0.25f)).OnKill(() => _resultCanvasGroup.SetAlpha(1));
            
            // OnComplete runs before the automatic kill; the kill callback then puts the result
            // group back at full alpha for the next open.
            _sequence.OnComplete(() =>
            {

                _mainPanel.SetActive(false);
                _sequence = null;
            });


            return _sequence;
        }
        public void ExitTweenSeqClose()
        {
            _sequence.Complete();
        }

        public Sequence TweenSeqResult()
        {
            return _sequence = DOTween
                .Sequence()
                .Join(_resultCanvasGroup.Fade(0.25f).SetEase(Ease.OutSine))
                .AppendCallback(() => _state = State.Showing);
        }
        public void ExitTweenSeqResult()
        {
            _sequence.Complete();
        }
        public void ShowQuay()
        {
            Vector3 originalQuayFishRotation = _quayFishImage.transform.eulerAngles;
            Vector2 originalQuayFishPosition = _quayFishImage.transform.position;

            Sequence seq = DOTween.Sequence()
                .Append(_quayFishImage.transform.DOMoveY(600, 0.2f))
                .AppendCallback(() =>
                {
                    // After the 0.2 s move to world Y 600, the fish is flipped and the quay panel
                    // is swapped for the result panel, whose sequence then replaces _sequence.
                    _quayFishImage.transform.eulerAngles = new Vector3(0, 0, 180);
                    SoundManager.Master.PlayOneShot(_fishFallAudioClip);
                    _quayPanel.SetActive(false);
                    _resultPanel.SetActive(true);
                    TweenSeqResult().Play();
                    _quayCanvasGroup.Fade(0);
                })
                .AppendInterval(2)
                .OnComplete(() =>
                {
                    // Runs two seconds after the swap, while the quay panel is hidden, so the
                    // reset to the captured pose is not seen.
                    _quayFishImage.transform.eulerAngles = originalQuayFishRotation;
                    _quayFishImage.transform.position = originalQuayFishPosition;
                });
        }
    }
}
