/*
 * Pointer handlers for the fishing chair: hovering shows the bubble only while the chair is
 * interactable and unlocked, leaving always hides it, and a click on an unlocked, interactable
 * chair with content hides the bubble and plays the fishing.
 */
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.FishingSector
{
    // Sitting on the chair starts the fishing content of the sector; sea fishing once the skill UnlockSeaFishing is learned
    public partial class FishingSectorChair
    {
        public global::Obmelia.PlayScene.Content.Fishing.Fishing _fishing;
        public UnityEngine.Collider2D _itemCollider;

        public override void Init()
        {
            base.Init();
            _bubble.SetActive(false);
        }

        /// <summary>
        /// Only SeaFishing content needs the skill; any other fishing kind, or a null _fishing,
        /// counts as unlocked.
        /// </summary>
        public bool IsUnlocked => _fishing is not SeaFishing || SkillManager.Instance.IsLearned(SkillID.UnlockSeaFishing);

        public void OnPointerEnter(PointerEventData eventData) => _bubble.SetActive(_interactable && IsUnlocked);

        public void OnPointerExit(PointerEventData eventData) => _bubble.SetActive(false);

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable || _fishing == null || !IsUnlocked) return;
            _bubble.SetActive(false);
            _fishing.PlayContent();
        }
    }
}
