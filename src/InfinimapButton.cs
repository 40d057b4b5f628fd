using UnityEngine;

namespace Obmelia.PlayScene.LightHouse
{
    // The lighthouse's lamp button; its effect shrinks away when the spot is hidden
    public class InfinimapButton : SpotObject
    {
        [SerializeField] public GameObject _vfx;
    }
}
