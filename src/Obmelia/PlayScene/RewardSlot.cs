/*
 * Holds a reward's icon and amount, and hands the data to a slot that displays it; Init passes the
 * data straight to SetReward.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial struct RewardSlotData
    {
        public Sprite Sprite;
        public int Amount;

        /// <summary>
        /// Without an amount the reward counts as one.
        /// </summary>
        public RewardSlotData(Sprite sprite, int amount = 1)
        {
            Sprite = sprite;
            Amount = amount;
        }
    }

    public partial class RewardSlot : MonoBehaviour, IInitializable<RewardSlotData>
    {
        [SerializeField]
        public UnityEngine.UI.Image _image;
        [SerializeField]
        public UnityEngine.UI.Text _amountText;

        public void Init(RewardSlotData data)
        {
            SetReward(data);
        }
    }
}
