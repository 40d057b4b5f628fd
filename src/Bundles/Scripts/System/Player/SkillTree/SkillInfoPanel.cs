/*
 * Shows the details of the currently selected skill slot. Init(SkillUI) keeps the owning window,
 * and Init(SkillSlot) fills in the slot and icon images, name, description and price from the
 * skill data table. It shows the learn area only when the slot is not unlocked through a link, and
 * enables the learn button from the tree's CanLearn check.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class SkillInfoPanel : ClosableUI, IInitializable<SkillUI>, IInitializable<SkillSlot>, ILocalizable
    {
        #region Types

        #endregion

        #region Variables

        [SerializeField] public Image _slotImage;
        [SerializeField] public Image _iconImage;
        [SerializeField] public Text _nameText;
        [SerializeField] public Text _descriptionText;

        [Space]
        [SerializeField] public GameObject _learnPanel;
        [SerializeField] public Text _needGoldText;
        [SerializeField] public Button _learnButton;
        [SerializeField] public Text _learnButtonText;

        public SkillUI _skillUI;

        #endregion

        #region Constructors

        #endregion

        #region Public Methods

        public void Init(SkillUI skillUI)
        {
            _skillUI = skillUI;
        }
        
        public void Init(SkillSlot skillSlot)
        {
            // When a sprite is null the image is left untouched, so it keeps the sprite and
            // enabled state from the previously shown slot.
            if (skillSlot.SlotSprite != null)
            {
                _slotImage.sprite = skillSlot.SlotSprite;
                _slotImage.SetNativeSize();
                _slotImage.enabled = true;
            }

            // Needs SkillDataLoader.Data to be loaded already; unlike SkillSlot.SetSkillIcon, this
            // path does not load it.
            var skillData = SkillDataLoader.Data.ID2Data[skillSlot.SkillID];
            if (skillData.Image != null)
            {
                _iconImage.sprite = skillData.Image;
                _iconImage.SetNativeSize();
                _iconImage.enabled = true;
            }
            _nameText.text = skillData.NameToString();
            _descriptionText.text = skillData.DescriptionToString();

            // IsLinkedSlotLearn is true when the slot itself or any linked parent is learned, so
            // the learn area shows only when neither is.
            _learnPanel.SetActive(skillSlot.IsLinkedSlotLearn == false);
            // n0 adds group separators and drops decimals: a price of 12500 shows as "12,500"
            // under a culture that uses commas.
            _needGoldText.text = string.Format("{0:n0}", skillData.NeedPrice);
            // Evaluated only when the panel is filled; if gold or learned state changes later, the
            // button keeps its old state until Init runs again.
            _learnButton.interactable = skillSlot._skillTree.CanLearn(skillSlot);
        }
        
        public async UniTask ApplyLocalizeData()
        {
            await FontManager.ApplyFont(this);
            
            _learnButtonText.text = LocalizeManager.LocalizeService.Get("Ui.LearnButton.Text");
        }

        #endregion

        #region MonoBehaviour Methods

        #endregion
    }
}
