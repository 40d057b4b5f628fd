using UnityEngine;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public partial class HomeTakaneRoom
    {
        [SerializeField] public HomeRoomCharacter _takane;
        [SerializeField] public RectTransform _rootRect;
        [SerializeField] public SpriteRenderer _blackMask;
        [SerializeField] public EnvironmentManager _environmentManager;

        // What the camera follows while the player is in the room.
        public Transform CameraFollowTarget { get; set; }

        // The room is entered: it is shown, its objects can be used and the mini-map shows where the player is.
        public void ReadyNextRoom()
        {
            gameObject.SetActive(true);
            foreach (var spotObject in _spotObjects) spotObject.Interactable = true;
            _home._miniMap.UpdateMiniMap();
        }
    }
}
