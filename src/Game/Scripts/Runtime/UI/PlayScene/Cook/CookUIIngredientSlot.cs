/*
 * Fills one ingredient slot with the required item's sprite and a have/need label built from the
 * owned count and the recipe amount, such as "3/5".
 */
using Obmelia.PlayScene.Item;
using UnityEngine;
using UnityEngine.UI;

#nullable disable

namespace Obmelia.PlayScene
{
    public class CookUIIngredientSlot : MonoBehaviour, IInitializable<CookIngredientData>
    {
        [SerializeField] public Image _image;
        [SerializeField] public Text _iHaveText;

        public void Init(CookIngredientData data)
        {
            _image.sprite = DataManager.ItemData[data.RequiredItemID].Sprite;
            _iHaveText.text = $"{DataManager.Instance.Item.UseItemCount(data.RequiredItemID)}/{data.Amount}";
        }
    }
}
