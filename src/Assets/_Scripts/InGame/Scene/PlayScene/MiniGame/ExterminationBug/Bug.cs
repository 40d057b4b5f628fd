/*
 * Drives one clickable bug for the bug-extermination mini-game. The owner is stored through one
 * Init overload, and the Init(bool) overload shows or hides the bug. Init(BugMovePathData) starts
 * a move sequence that restarts itself while the bug stays active. Hovering sets the animator's
 * "IsFly" flag and plays the owner's attack sound, leaving plays the cancel sound, and pressing
 * asks the owner to kill the bug.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.ExterminationBug
{
    public partial class Bug : MonoBehaviour, IInitializable<ExterminationBug>, IInitializable<bool>,
       IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public Animator _animator;

        public ExterminationBug _exterminationBug;

        public Sequence _fadeSequence;
        public Sequence _moveSequence;
        
        public RectTransform RectTransform => transform as RectTransform;
        /// <summary>
        /// True only when a move sequence exists, is still alive in DOTween and is currently
        /// playing.
        /// </summary>
        public bool IsMoving => _moveSequence != null && _moveSequence.IsActive() && _moveSequence.IsPlaying();
        
        public void Init(ExterminationBug exterminationBug)
        {
            _exterminationBug = exterminationBug;
        }
        
        public void Init(bool isAlive)
        {
            gameObject.SetActive(isAlive);
        }
        
        public void Init(BugMovePathData pathData)
        {
            _moveSequence = GetMoveSequence(pathData);

            // Assigning onComplete replaces any earlier callback. The restart only happens while
            // the bug is active, so a killed bug stops looping.
            _moveSequence.Play().onComplete = () =>
            {
                if (gameObject.activeSelf)
                {
                    _moveSequence.Restart();
                }
            };
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _animator.SetBool("IsFly", true);

            Managers.Audio.PlaySfx(_exterminationBug._attackSfx);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Managers.Audio.PlaySfx(_exterminationBug._cancelSfx);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // The owner removes the bug from its alive list and then deactivates it through
            // Init(false).
            _exterminationBug.KillBug(this);
        }

        public void OnDisable()
        {
            // Deactivation, including a kill, stops both tweens so they do not keep driving a
            // hidden object.
            _fadeSequence?.Kill();
            _moveSequence?.Kill();
        }

        #region Sequence

        public Sequence GetFadeSequence()
        {
            return null;
        }

        #endregion
    }
}
