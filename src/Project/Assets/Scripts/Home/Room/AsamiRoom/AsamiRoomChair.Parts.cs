using UnityEngine;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    // The chair's sprite and the animation of Asami sitting on it
    public partial class AsamiRoomChair
    {
        [SerializeField] public Animator _animator;
        [SerializeField] public SpriteRenderer _chairRenderer;
    }
}
