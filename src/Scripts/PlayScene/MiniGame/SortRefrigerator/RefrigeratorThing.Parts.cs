using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SortRefrigerator
{
    public partial class RefrigeratorThing
    {
        // Takes clicks once the board is set, until it is put with its kind
        public bool _isSettable;

        public void AddButtonSetting()
        {
            _isSettable = true;
            _image.sprite = _sortRefrigerator.GetThingSprite(Type);
            _image.color = Color.white;
        }

        public void OnCompleteSetting()
        {
            _isSettable = false;
            _image.color = UnityColor.ColorFromHex(0xAFAFAF);
        }
    }
}
