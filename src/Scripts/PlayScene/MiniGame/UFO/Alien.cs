/*
 * Acts as the alien target of the UFO minigame. Init(int) sets its hit points, clears the
 * animator's "hit" flag and hides the animated object. Hovering turns "hit" on only while the
 * player is alive, and leaving always turns it off. A press hands the alien to UFO.AttackAlien,
 * which applies the damage, so it relies on Init(UFO) having set _ufo.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.UFO
{
    public class Alien : MonoBehaviour, IInitializable<UFO>, IInitializable<int>,
        IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public Animator _animator;
        public UFO _ufo;
        public int _hp;
        
        public int HP
        {
            get => _hp;
            set => _hp = value;
        }

        public void Init(UFO ufo)
        {
            _ufo = ufo;
        }

        public void Init(int hp)
        {
            _hp = hp;
            _animator.SetBool("hit", false);
            
            _animator.gameObject.SetActive(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (PlayerContents.Ins.IsLive == false)
                return;
            
            _animator.SetBool("hit", true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _animator.SetBool("hit", false);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // The alive check happens inside AttackAlien, not here.
            _ufo.AttackAlien(this);
        }
    }
}
