/*
 * LightHouseSwarm is one clickable swarm in the cleaning mini-game. Its interactable flag drives a
 * visible bubble. Show enables it after a 0.1s delay. A click, when allowed, passes its ID to the
 * owning LightHouseCleaning.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.LightHouse.Outside
{
    public partial class LightHouseSwarm : SpotObject, IInitializable<int, LightHouseCleaning>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public GameObject _bubble;
        
        public bool _interactable;
        /// <summary>
        /// Must match the swarm's index in LightHouseCleaning._swarms, because Clean selects a
        /// swarm by index. It is also the key for the clean point position.
        /// </summary>
        public int _id;
        
        public LightHouseCleaning _cleaning;

        public override bool Interactable
        {
            get => _interactable;
            // Setting the flag also shows or hides the bubble, so the two always match when the
            // change goes through this property.
            set => _bubble.SetActive(_interactable = value);
        }
        
        public void Init(int id, LightHouseCleaning cleaning)
        {
            _id = id;

            _cleaning = cleaning;
        }
        public override void Show() => CoroutineHelper.DelayedCall(() => Interactable = true, .1f);
        
        public void OnPointerEnter(PointerEventData eventData) { if (_interactable) _spriteOutline.TurnOn(); }
        public void OnPointerExit(PointerEventData eventData) => _spriteOutline.TurnOff();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable) return;
            
            // The returned UniTask is not awaited, so the bool that signals too little AP goes
            // unused here.
            _cleaning.Clean(_id);
        }
    }
}
