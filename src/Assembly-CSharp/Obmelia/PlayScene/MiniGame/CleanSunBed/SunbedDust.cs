/*
 * A single dust stain with hit points that is worn down by Clean and hides itself when its HP
 * reaches zero. While a towel is being dragged, it joins its owner's mopping list on pointer enter
 * and leaves that list on pointer exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    public class SunbedDust : MonoBehaviour, IInitializable<CleanSunbed>, IInitializable<int>, IInitializable<DustImageID>, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        public Image _stainImage;

        [SerializeField]
        public GameObject _blingObject;
        
        public CleanSunbed _cleanTable;

        public int HP
        {
            get => _hp;
            set => _hp = value;
        }

        public int MaxHP
        {
            get => _maxHp;
            set => _maxHp = value;
        }

        public int _hp;
        public int _maxHp;

        public UnityEvent OnCleanComplete;
        
        public void Init(CleanSunbed cleanTable)
        {
            _cleanTable = cleanTable;
        }
        
        public void Init(int hp)
        {
            HP = hp;
        }
        
        public void Init(DustImageID dustImageId)
        {
            // Needs Init(CleanSunbed) to have run first, because _cleanTable supplies the sprite.
            _stainImage.sprite = _cleanTable.GetDustSprite(dustImageId);
        }

        public void Clean(int cleanAmount)
        {
            // With HP 3, Clean(2) leaves 1, and a second Clean(2) leaves -1, which completes the
            // stain.
            HP -= cleanAmount;

            if (HP <= 0)
            {
                // The event fires before the object is deactivated, so CheckClear already sees
                // this HP at or below zero.
                OnCleanComplete?.Invoke();
                
                gameObject.SetActive(false);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Dust joins only while a towel drag is active, but exit always removes it.
            if (_cleanTable._draggingSunbedTowel != null)
            {
                _cleanTable.AddMopTarget(this);
            }
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            _cleanTable.RemoveMopTarget(this);
        }
    }
}
