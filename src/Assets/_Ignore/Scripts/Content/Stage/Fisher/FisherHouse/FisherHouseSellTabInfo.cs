/*
 * Holds the widgets and state of one fish row in the fisher-house sell tab and writes the chosen
 * sell amount into them. The text updates read _sellAmount and _fishData.SellPrice, so both must
 * be set before they run.
 */
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class FisherHouseSellTabInfo : MonoBehaviour
    {
        [SerializeField] public Image _fishImage;
        [SerializeField] public Text _fishNameText;
        [SerializeField] public Text _haveAmountText;

        [Space] [SerializeField] public Text _priceText;
       
        [Space]
        [SerializeField] public Button _decreaseSellAmountButton;
        [SerializeField] public Text _sellAmountText;
        [SerializeField] public Button _increaseSellAmountButton;

        [Space]
        [SerializeField] public Button _sellButton;
        [SerializeField] public Text _sellButtonText;
        
        public int _sellAmount;
        
        public FishData _fishData;
        public ItemDTO _itemDTO;
        
        public void Init(FishID fishID)
        {
        }

        public void IncreaseSellAmount(int amount)
        {
        }

        public void DecreaseSellAmount(int amount)
        {
        }

        public void UpdateSellAmountText()
        {
            _sellAmountText.text = $"{_sellAmount}";
        }

        public void UpdateSellPriceText()
        {
            // Amounts above 1 show the count and the total in size-30 rich text; for example, 3
            // fish at price 20 give "3마리<size=30>(60)</size>". An amount of 1, 0 or less falls to
            // the per-fish wording.
            if (_sellAmount > 1)
            {
                _priceText.text = $"{_sellAmount}마리<size=30>({_sellAmount * _fishData.SellPrice})</size>";
            }
            else
            {
                _priceText.text = $"1마리 당 <size=30>{_fishData.SellPrice}</size> 어폐 획득";
            }
            
        }

        public void UpdateSellAmountButtons()
        {
        }
    }
}
