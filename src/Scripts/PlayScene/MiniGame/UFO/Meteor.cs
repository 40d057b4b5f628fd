/*
 * Drives one meteor of the UFO minigame. Init(MeteorPathData) puts the image at the path start and
 * builds two tweens: an endless spin, and a move to the path end whose completion explodes the
 * meteor through the UFO. Hovering pauses the move and sets the animator's "stop" flag, and
 * leaving resumes it. A press while the player is alive explodes the meteor at once. The
 * animator's "hit" flag, set through Init(bool), marks an idle or exploding meteor and makes the
 * hover handlers do nothing.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.UFO
{
    public class Meteor : MonoBehaviour,
        IInitializable<UFO>, IInitializable<bool>,
        IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public Animator _animator;
        
        public UFO _ufo;
        public Sequence _rotateSequence;
        public Sequence _moveSequence;
        
        public RectTransform RectTransform => (RectTransform)_image.transform;

        public bool IsMoving => _moveSequence.IsActive() && _moveSequence.IsPlaying();

        public void Init(UFO ufo)
        {
            _ufo = ufo;
            _image.enabled = false;
        }

        public void Init(bool isAlive)
        {
            // Init(false) turns "hit" on and Init(true) turns it off. UFO.Ready calls Init(false)
            // on every meteor before relaunching three with Init(true).
            _animator.SetBool("hit", isAlive == false);
        }

        public void Init(MeteorPathData pathData)
        {
            //이동하며 회전하도록 구현
            _rotateSequence.Kill();
            _rotateSequence = DOTween.Sequence();
            
            // Both tweens last distance/360 seconds, so the meteor always moves 360 position units
            // per second while the spin rate varies. For example, a 720-unit path takes 2 seconds
            // and turns at 180 degrees per second.
            _rotateSequence.Append(_image.transform.DORotate(
                Vector3.forward * 360, 
                Vector3.Distance(pathData.From.position, pathData.To.position) / 360f, 
                RotateMode.FastBeyond360));
            _rotateSequence.SetLoops(-1);

            //From -> To 이동
            _moveSequence.Kill();
            // The old move is killed before the image is placed at From, so no earlier tween keeps
            // driving the same transform after a relaunch.
            _image.transform.position = pathData.From.position;
            _moveSequence = DOTween.Sequence();
            
            _moveSequence.Append(_image.transform.DOMove(pathData.To.position, 
                Vector3.Distance(pathData.From.position, pathData.To.position) / 360f));
            _moveSequence.AppendCallback(() =>
            { 
                _ufo.ExplodeMeteor(this);
            });
            
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            //폭발 연출 중이라면
            if (_animator.GetBool("hit"))
                return;
            
            _moveSequence.Pause();
            _animator.SetBool("stop", true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            //폭발 연출 중이라면
            if (_animator.GetBool("hit"))
                return;
            
            _moveSequence.Play();
            _animator.SetBool("stop", false);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (PlayerContents.Ins.IsLive == false)
                return;
            
            _ufo.ExplodeMeteor(this);
        }

        public void OnDisable()
        {
            _moveSequence.Kill();
            _rotateSequence.Kill();
        }
    }
}
