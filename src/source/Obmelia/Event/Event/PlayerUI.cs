using Obmelia;
using UnityEngine;
using UnityEngine.UI;

namespace GPM.PlayScene.Event
{
    // The player's card shown by the introduction events: the player's name
    public partial class PlayerUI : MonoBehaviour
    {
        public Text _nameText;

        void OnEnable()
        {
            if (_nameText != null && DataRepositoryManager.Instance != null) _nameText.text = DataRepositoryManager.Instance.GetPlayerData().Name;
        }
    }
}
