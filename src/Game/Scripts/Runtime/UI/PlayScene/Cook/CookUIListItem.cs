/*
 * A selectable list button for one cook item. Init stores the ID and skins the button by item
 * kind, name and rarity badge, and Select and Unselect swap which of two panels is visible. The
 * list panel and CookUI later read CookItemID to look up cook data.
 */
using Obmelia.PlayScene.Item;
using UnityEngine;
using UnityEngine.UI;

#nullable disable

namespace Obmelia.PlayScene
{
    public class CookUIListItem : AdvButton, IInitializable<ItemID>
    {
        [SerializeField] public GameObject _selectPanel;
        [SerializeField] public GameObject _normalPanel;

        [Space]
        [SerializeField] public Image _cookImage;
        [SerializeField] public Image _badgeImage;
        /// <summary>
        /// Every text here receives the same name, so the selected and normal panels can each carry
        /// their own copy.
        /// </summary>
        [SerializeField] public Text[] _nameTexts;

        public ItemID CookItemID
        {
            get;
            set;
        }

        public void Init(ItemID cookItemID)
        {
            this.CookItemID = cookItemID;

            var Database = DataManager.UIDatabase;
            if (cookItemID.IsCook() == true)
            {
                _cookImage.sprite = cookItemID.GetSprite();
                // Both panels get the same background, so only which panel is active shows the
                // selection.
                _selectPanel.GetComponent<Image>().sprite = cookItemID.GetItemButtonImage();
                _normalPanel.GetComponent<Image>().sprite = cookItemID.GetItemButtonImage();
            }
            else if (cookItemID.IsFact() == true || cookItemID.IsFact() == true)
            {
                _cookImage.sprite = cookItemID.GetSprite();
                _selectPanel.GetComponent<Image>().sprite = Database.FactProduceButtonImage;
                _normalPanel.GetComponent<Image>().sprite = Database.FactProduceButtonImage;
            }
            else
            {
                _cookImage.sprite = cookItemID.GetSprite();
                _selectPanel.GetComponent<Image>().sprite = Database.NamedProduceButtonImage;
                _normalPanel.GetComponent<Image>().sprite = Database.NamedProduceButtonImage;
            }

            var text = cookItemID.GetName();
            _nameTexts.ForEach(nameText => nameText.text = text);

            int score = cookItemID.GetItemScore();
            // Scores 1 to 5 map to the five rarity badges; any other score sets the badge sprite
            // to null.
            _badgeImage.sprite = score switch
            {
                1 => Database.NormalRarityBadge,
                2 => Database.RareRarityBadge,
                3 => Database.UniqueRarityBadge,
                4 => Database.EpicRarityBadge,
                5 => Database.LegendaryRarityBadge,
                _ => null,
            };
        }

        public void Select()
        {
            // After either Select or Unselect, exactly one of the two panels is active.
            _selectPanel.SetActive(true);
            _normalPanel.SetActive(false);
        }

        public void Unselect()
        {
            _selectPanel.SetActive(false);
            _normalPanel.SetActive(true);
        }
    }
}
