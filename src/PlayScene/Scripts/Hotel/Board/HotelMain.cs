using UnityEngine;

namespace Obmelia.PlayScene.Board
{
    // The hotel's main hall as the back rooms see it: its fog and its backdrop; sectors drawn above it sort past MaxLayerOrder
    public class HotelMain : MonoBehaviour
    {
        public const int MaxLayerOrder = 100;

        [SerializeField] public HotelFog _fog;
        [SerializeField] public SpriteRenderer _backCrop;

        public HotelFog Fog => _fog;
        public SpriteRenderer BackCrop => _backCrop;
    }
}
