/*
 * Runs the dishwasher mini game: the player closes the cover, a countdown runs while _isRunning is
 * true, and reaching zero clears the game. Init wires the cover's OnClick to CloseCover, and Ready
 * makes the cover unclickable before starting the game process. CloseCover resets the timer, plays
 * the close sound and slides the cover down. The cover becomes clickable again only one second
 * after that tween ends. MiniGameLogic drives the countdown and hint, and Clear plays the clean-up
 * sequence, reopens the cover and then hands off to the base Clear.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.MiniGame.RunDishWasher
{
    public partial class RunDishWasher : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField] public DishWasherCover _cover;

        [SerializeField] public GameObject _dirtyDish;

        [SerializeField] public GameObject _cleanDish;

        [Space]
        [SerializeField] public GameObject _timer;

        [SerializeField] public GameObject _remainTimeParent;

        [SerializeField] public GameObject _doneTextParent;

        [SerializeField] public Text _remainSecondText;

        [Space]
        [SerializeField] public AudioClip _closeAudioClip;

        [SerializeField] public AudioClip _openAudioClip;

        [SerializeField] public AudioClip _cleanAudioClip;

        [SerializeField] public AudioClip _doneAudioClip;

        /// <summary>
        /// Anchored positions the cover tweens between: raised by 833 units when open, and at the
        /// origin when closed.
        /// </summary>
        public readonly Vector2 _openedCoverPosition = new Vector2(0f, 833f);

        public readonly Vector2 _closedCoverPosition = new Vector2(0f, 0f);

        /// <summary>
        /// Seconds counted down after the cover closes; CloseCover resets _currentRemainTime to
        /// this value.
        /// </summary>
        public const float RemainTime = 5f;

        /// <summary>
        /// MiniGameLogic counts down only while this is true; CloseCover sets it false, and Refresh
        /// reports it.
        /// </summary>
        public bool _isRunning;

        public float _currentRemainTime;

        public Sequence _coverSequence;

        /************************************************************/
        // Etc
        /************************************************************/

        public override string Name => "식기세척기 프로그램";

        public override MiniGameType Type => MiniGameType.RunDishWasher;

        public override string GuideText => "식기세척기의 작동표시등이 켜졌습니다. 식기세척기를 켜주세요.";

        /************************************************************/
        // Init
        /************************************************************/

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            _cover.OnClick.AddListener(CloseCover);
        }

        /************************************************************/
        // Mini Game Runner Interface
        /************************************************************/

        public override async UniTask Ready()
        {
            await base.Ready();

            // The cover starts unclickable; in this class, only OnCoverClosedFinish turns it back
            // on.
            _cover.SetInteractable(false);
            StartMiniGameProcess();
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            if (_coverSequence != null
                && _coverSequence.IsActive() == true
                && _coverSequence.IsPlaying() == true)
            {
                _coverSequence.Kill();
            }
        }

        public void MiniGameLogic()
        {
            // While not running, shows the hint with false and leaves the timer untouched.
            if(_isRunning == false)
            {
                State.ChangeHint(false, $"식기세척기를 작동시켜주세요.");
                return;
            }

            // Counts down by the frame's elapsed time, so one call per frame takes about five
            // seconds to go from RemainTime to zero.
            _currentRemainTime -= Time.deltaTime;

            // The format string keeps a leading space, so 3.456 renders as " 3.46".
            State.ChangeHint(true, $"아직 남았습니다 : {_currentRemainTime: 0.00}");

            _remainSecondText.SetText($"{_currentRemainTime: 0.00}");

            if(_currentRemainTime <= 0)
            {
                State.Success();
                ClearMiniGame();
            }
        }

        public override async UniTask Clear()
        {
            // Hides the dirty dish and the timer, and shows the clean dish only while the clean
            // sound plays.
            _cover.SetInteractable(false);
            _dirtyDish.SetActive(false);

            _cleanDish.SetActive(true);
            _timer.SetActive(false);

            await Sound.Play(_cleanAudioClip, Define.SoundVolume);

            _cleanDish.SetActive(false);

            _doneTextParent.SetActive(true);

            await UniTask.Delay(System.TimeSpan.FromSeconds(1));

            // OpenCover is async void and is not awaited, so Clear moves on once OpenCover reaches
            // its first await, and the done sound starts while the open sound and tween are still
            // pending.
            OpenCover();
            
            await Sound.Play(_doneAudioClip, Define.SoundVolume);

            _doneTextParent.SetActive(false);

            await base.Clear();
        }

        public async void OpenCover()
        {
            // Shows the highlight sprite for the length of the open sound, then restores the
            // normal sprite before the slide.
            _cover._image.SetSprite(_cover._highlightImage);
            await Sound.Play(_openAudioClip, Define.SoundVolume);
            _cover._image.SetSprite(_cover._normalImage);

            _remainTimeParent.SetActive(true);

            _cover._image.color = Color.white.SetAlpha(1);
            var openSequence = OpenCoverDOTween();

            _cover.SetInteractable(false);

            openSequence.Play();
        }

        public async void CloseCover()
        {
            // Stops the countdown and restores the full five seconds before the close animation
            // starts.
            _isRunning = false;
            _currentRemainTime = RemainTime;

            await UniTask.Delay(System.TimeSpan.FromSeconds(1));

            _cover._image.SetSprite(_cover._highlightImage);
            await Sound.Play(_closeAudioClip, Define.SoundVolume);
            _cover._image.SetSprite(_cover._normalImage);

            _remainTimeParent.SetActive(false);

            var closeSequence = CloseCoverDOTween();
            // Clicking is re-enabled only from OnCoverClosedFinish, one second after this tween
            // completes.
            closeSequence.OnComplete(OnCoverClosedFinish);
            closeSequence.Play();
        }

        public bool Refresh()
        {
            return _isRunning;
        }

        /************************************************************/
        // DOTween
        /************************************************************/

        public Sequence OpenCoverDOTween()
        {
            var sequence = DOTween.Sequence();

            sequence.JoinWait(1f);
            sequence.Join(_cover.RectTransform.DOAnchorPos(_openedCoverPosition, 0.5f));

            return sequence;
        }

        public Sequence CloseCoverDOTween()
        {
            var sequence = DOTween.Sequence();

            sequence.JoinWait(1f);
            sequence.Join(_cover.RectTransform.DOAnchorPos(_closedCoverPosition, 0.5f));

            return sequence;
        }

        /************************************************************/
        // Event
        /************************************************************/

        public async void OnCoverClosedFinish()
        {
            await UniTask.Delay(System.TimeSpan.FromSeconds(1));

            _cover.SetInteractable(true);
        }
    }
}
