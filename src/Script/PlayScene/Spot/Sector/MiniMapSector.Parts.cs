using System;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class MiniMapSector
    {
        public Text _nameText;

        // Raised when the room button is clicked.
        public event Action<MiniMapSector> OnBtnDown;

        public void Awake() => OnClick.AddListener(() => OnBtnDown?.Invoke(this));
    }
}
