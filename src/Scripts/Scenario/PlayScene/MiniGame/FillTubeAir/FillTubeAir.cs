/*
 * Runs the air-pump mini game: pressing the injector swings its handle, and releasing it back
 * fills the tube. Ready records the handle's resting position in MiniGameLogic before showing the
 * UI, because both handle animations tween relative to that position. TurnOnHandle and
 * TurnOffHandle each build a 0.4-second DOTween sequence that rotates the injector and moves the
 * handle together. When a rotation finishes, TubeAirInjector.SetHandle swaps the sprite, the tube
 * animator and the interaction point. Refresh undoes a pressed handle.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using Obmelia.MasterData;
using Obmelia.Sound;
using DG.Tweening;

namespace Obmelia.PlayScene.MiniGame.FillTubeAir
{
    public partial class FillTubeAir : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField] public TubeAirInjector _tubeAirInjector = default;
        [SerializeField] public RectTransform _tubeAirInjectorHandleRectTransform = default;
        [SerializeField] public Animator _tubeAnimator = default;
        
        [Space]
        [SerializeField] public AudioClip _fillAudioClip = default;

        /// <summary>
        /// Set as soon as a handle tween starts, not when it finishes, so Refresh sees the new
        /// state during the 0.4-second animation.
        /// </summary>
        public bool _isTurnOn = false;
        public float _airFillAmount = 0f;

        /// <summary>
        /// Resting anchored position of the handle, captured in MiniGameLogic; zero until then.
        /// </summary>
        public Vector2 _originalHandlePosition = Vector2.zero;

        /// <summary>
        /// Replaced by a new sequence on every turn-on or turn-off.
        /// </summary>
        public Sequence _handleSequence = default;
        public override string Name => "空気入れ";
        public override MiniGameType Type => MiniGameType.FillTubeAir;
        public override string GuideText => "スプレーを投げてみよう!";

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
            
            _tubeAirInjector.Init(this);
            
            SetActive(false);
        }

        public override async UniTask Ready()
        {
            SetActive(true);
            
            MiniGameLogic();
            
            var gimmickUIController = SingletonBase.FindUIController<GimmickUIController>();
            UniTask showUITask = gimmickUIController.ShowAsync(this);
            UniTask doMiniGameTask = base.MiniGameProcess(); 
            await UniTask.WhenAll(showUITask, doMiniGameTask);
            
            EndMiniGameProcess();
        }

        public override void EndMiniGameProcess()
        {
            SetActive(false);
        }

        public void MiniGameLogic()
        {
            _originalHandlePosition = _tubeAirInjectorHandleRectTransform.anchoredPosition;
        }
        
        public void TurnOffHandle()
        {
            _isTurnOn = false;
            _handleSequence = DOTween.Sequence();
            // The midpoint key at 0.8 makes the rotation cover 80% of its angle in the first half
            // of the time, i.e. 48 of the 60 degrees after 0.2 seconds.
            AnimationCurve easePower1 = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.8f), new Keyframe(1, 1));
            _handleSequence.Join(_tubeAirInjector.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f).SetEase(easePower1).OnComplete(()=>
            {
                _tubeAirInjector.SetHandle(false);
                // The fill sound plays only once the injector is fully back at zero rotation.
                SoundLibrary.Instance.PostEvent(_fillAudioClip);
            }));
            // Starts slower than the rotation: the handle is only 30% of the way back at the
            // halfway time.
            AnimationCurve easePower2 = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.3f), new Keyframe(1, 1));
            _handleSequence.Join(_tubeAirInjectorHandleRectTransform.DOAnchorPos(_originalHandlePosition, 0.4f).SetEase(easePower2));
        }

        public void TurnOnHandle()
        {
            _isTurnOn = true;
            _handleSequence = DOTween.Sequence();
            // No ease is set here, so the rotation to -60 degrees uses DOTween's default ease.
            _handleSequence.Join(_tubeAirInjector.transform.DOLocalRotate(new Vector3(0, 0, -60), 0.4f).OnComplete(()=>
            {
                _tubeAirInjector.SetHandle(true);
            }));
            AnimationCurve easePower = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.15f), new Keyframe(1, 1));
            // The pressed position is 8.7 units right and 5 units down from rest; for example,
            // rest (100, 40) gives (108.7, 35). The curve covers only 15% of that path at half
            // time.
            _handleSequence.Join(_tubeAirInjectorHandleRectTransform.DOAnchorPos(_originalHandlePosition + new Vector2(8.7f, -5f), 0.4f).SetEase(easePower));
        }

        public bool Refresh()
        {
            // Returns false when the handle is already released, since there is nothing to undo.
            if (!_isTurnOn)
                return false;
            TurnOffHandle();
            return true;
        }
    }
}
