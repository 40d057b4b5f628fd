using UnityEngine;
using UnityEngine.Events;

namespace Obmelia.PlayScene.MiniGame.WateringPot
{
    // The kettle tells its game when it starts and stops pouring
    public partial class Kettle
    {
        public readonly UnityEvent _onTouchDown = new();
        public readonly UnityEvent _onTouchExit = new();

        public RectTransform _rectTransform => (RectTransform)transform;
    }
}
