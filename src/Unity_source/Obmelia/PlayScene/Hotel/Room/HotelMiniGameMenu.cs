using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Hotel
{
    // The hotel's chore menu: shows the chore (mini-game) the player may do next
    public class HotelMiniGameMenu : MonoBehaviour
    {
        [SerializeField] public Text _nameText;

        public MiniGameID Current;

        public void ShowMenu(MiniGameID miniGameID)
        {
            Current = miniGameID;
            if (_nameText != null) _nameText.text = LocalizeManager.LocalizeText($"MINIGAME_{miniGameID}");
        }
    }
}
