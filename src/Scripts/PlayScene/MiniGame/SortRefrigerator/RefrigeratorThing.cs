/*
 * An item in the refrigerator-sorting minigame. Two Init overloads set its owner and integer ID,
 * and its RefrigeratorThingType. A pointer press hands the event data and the item itself to the
 * owner's QueryThing. The enter and exit handlers do nothing, and the drag indicator is switched
 * on and off from outside through SetActiveDragPoint.
 */
using Cysharp.Threading.Tasks;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.SortRefrigerator
{
    /// <summary>
    /// 미니 게임_냉장고 정리하기_아이템 클래스
    /// </summary>
    public partial class RefrigeratorThing : MonoBehaviour, IInitializable<SortRefrigerator, int>, IInitializable<RefrigeratorThingType>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public RectTransform _rectTransform;
        [SerializeField] public Image _image;
        [SerializeField] public GameObject _dragPoint;

        public SortRefrigerator _sortRefrigerator;

        public int _id;
        public RefrigeratorThingType _type;

        public int ID { get => _id; set => _id = value; }
        public RefrigeratorThingType Type { get => _type; set => _type = value; }
        /// <summary>
        /// If the serialized field is unset, this falls back to casting the item's own transform.
        /// </summary>
        public RectTransform RectTransform { get => _rectTransform ?? (RectTransform)transform; }


        /// <summary>
        /// Must run before any press, because OnPointerDown dereferences _sortRefrigerator.
        /// </summary>
        public void Init(SortRefrigerator sortRefrigerator, int id) {
            _sortRefrigerator = sortRefrigerator;

            ID = id;
        }

        public void Init(RefrigeratorThingType refrigeratorThingType) {
            Type = refrigeratorThingType;
        }

        public void SetActiveDragPoint(bool isActive) {
            _dragPoint.SetActive(isActive);
        }

        public void OnPointerDown(PointerEventData eventData) {
            // The item does not handle the drag itself; the owner receives the event and decides.
            _sortRefrigerator.QueryThing(eventData, this);
        }

        public void OnPointerEnter(PointerEventData eventData) {
            
        }

        public void OnPointerExit(PointerEventData eventData) {
            
        }
    }
}
