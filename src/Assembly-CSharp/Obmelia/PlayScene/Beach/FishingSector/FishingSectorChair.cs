/*
 * Chair object in the fishing sector whose Interactable setter keeps the stored flag and the item
 * collider's enabled state in step, so turning interaction off also disables the collider.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.FishingSector
{
    public partial class FishingSectorChair : SpotObject, IInitializable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public GameObject _bubble;

        public bool _interactable;

        public override bool Interactable 
        { 
            get { return _interactable; }
            set { _interactable = value; _itemCollider.enabled = value; }
        }
    }
}
