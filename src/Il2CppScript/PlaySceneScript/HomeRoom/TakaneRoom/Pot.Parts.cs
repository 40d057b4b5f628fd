using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public partial class Pot
    {
        // Takane's comments on the pot: 0 when the player starts on it, 1 when done.
        [SerializeField] public Text _commentText;
        [SerializeField] public string[] _comments = { "Takane: Oh, you'll look after my pot?", "Takane: Thank you! It looks much better." };

        public void ShowText(int index)
        {
            if (_commentText == null || index < 0 || index >= _comments.Length) return;
            _commentText.text = _comments[index];
            _commentText.gameObject.SetActive(true);
        }
    }
}
