/*
 * Represents one node of a skill tree and draws its state from GameDataManager.UserData.Skills.
 * Init stores the owning tree and the skill ID. SlotSprite, IsLinkedSlotLearn and Refresh read the
 * player's locked and learned flags for that ID, and Select and Unselect mark the node as the
 * tree's current choice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class SkillSlot : MonoBehaviour, IInitializable<SkillTree, SkillID>
    {
        #region Types

        #endregion

        #region Variables

        [SerializeField] public Button _button;
        [SerializeField] public Image _slotImage;
        [SerializeField] public Image _skillIconImage;
        [SerializeField] public Image _selectImage;
        [SerializeField] public Image _lockImage;

        [Space]
        [SerializeField] public Sprite _lockSlotSprite;
        [SerializeField] public Sprite _notLearnSlotSprite;
        [SerializeField] public Sprite _learnSlotSprite;

        public SkillTree _skillTree;
        private SkillID _skillID;

        #endregion

        #region Constructors

        #endregion

        #region Properties

        /// <summary>
        /// Assigning through the property also reloads the icon; Init writes the field directly, so
        /// it leaves the icon as it is.
        /// </summary>
        public SkillID SkillID
        {
            get => _skillID;
            set
            {
                _skillID = value;
                SetSkillIcon();
            }
        }

        /// <summary>
        /// async void: if the skill table is not loaded yet, it loads it before setting the icon,
        /// so the sprite can appear a few frames after the ID changes.
        /// </summary>
        private async void SetSkillIcon()
        {
            if (SkillDataLoader.Data == null)
                await SkillDataLoader.LoadAsync();
            _skillIconImage.sprite = SkillDataLoader.Data.ID2Data[_skillID].Image;
        }

        /// <summary>
        /// Locked is checked first: a skill that is both locked and learned shows the lock sprite.
        /// </summary>
        public Sprite SlotSprite
        {
            get
            {
                var dto = GameDataManager.UserData.Skills[SkillID];
                if (dto.Locked)
                    return _lockSlotSprite;
                return dto.Learned ? _learnSlotSprite : _notLearnSlotSprite;
            }
        }

        /// <summary>
        /// True if this skill is learned, or if any link whose child is this slot has a learned
        /// parent. Slots are matched by reference, so a slot with no incoming links depends only on
        /// its own learned flag.
        /// </summary>
        public bool IsLinkedSlotLearn
        {
            get
            {
                var data = GameDataManager.UserData;
                if (data.Skills[SkillID].Learned) return true;
                var links = _skillTree._links;
                foreach (var link in links)
                {
                    if (link.ChildSlot != this) continue;
                    if (data.Skills[link.ParentSlot.SkillID].Learned)
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region Public Methods

        public void Init(SkillTree skillTree, SkillID skillID)
        {
            _skillTree = skillTree;
            _skillID = skillID;
        }

        public void Select()
        {
            _selectImage.enabled = true;
            // The selected slot is drawn at 1.2 times size; Unselect sets the scale back to
            // exactly one, replacing any other scale set in the editor.
            gameObject.transform.localScale = Vector3.one * 1.2f;
        }

        public void Unselect()
        {
            _selectImage.enabled = false;
            gameObject.transform.localScale = Vector3.one;
        }
        
        /// <summary>
        /// Uses SkillID, so it must run after Init.
        /// </summary>
        public void Refresh()
        {
            _slotImage.sprite = SlotSprite;
            _lockImage.enabled = GameDataManager.UserData.Skills[SkillID].Locked;
        }

        #endregion

        #region Private Methods

        #endregion

        #region Coroutines

        #endregion

        #region MonoBehaviour Methods

        #endregion
    }
}
