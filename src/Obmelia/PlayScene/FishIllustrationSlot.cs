/*
 * One cell of the illustration grid, showing a fish image with selection and badge overlays. Init
 * hides the cell for FishID.Unknown and otherwise loads the fish sprite. Select and Unselect
 * toggle the highlight and the image brightness.
 */
using Obmelia.PlayScene.Content;
using Obmelia.PlayScene.Content.Fishing;
using Obmelia.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class FishIllustrationSlot : AdvButton, IInitializable<FishID>
    {
        [SerializeField] public Image _selectImage;

        [Space]
        [SerializeField] public Image _badgeImage;
        [SerializeField] public Image _image;

        public FishID _fishID = FishID.Unknown;
        /// <summary>
        /// Assigning through the setter runs Init, so it also toggles activation and reloads the
        /// sprite.
        /// </summary>
        public FishID FishID { get => _fishID; set => Init(value); }

        public void Init(FishID fishID)
        {
            _fishID = fishID;
            var isActive = FishID != FishID.Unknown;
            this.gameObject.SetActive(isActive);

            // Unknown cells stay inactive and keep their previous sprite.
            if (isActive == false) return;

            var fishData = FishMaster.Instance.GetFish(fishID);
            IllustrationHelper.ApplyFishSprite(fishData, _image);
        }

        public void SetBadge(bool isActive)
        {
            _badgeImage.gameObject.SetActive(isActive);
        }

        public void Select()
        {
            _selectImage.gameObject.SetActive(true);
            _image.color = Color.white;
        }
        public void Unselect()
        {
            _selectImage.gameObject.SetActive(false);
            // Unselected fish are drawn at 75% alpha; Select restores full opaque white.
            _image.color = new(1, 1, 1, 0.75f);
        }
    }
}
