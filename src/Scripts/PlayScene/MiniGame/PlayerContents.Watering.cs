using UnityEngine;

namespace Obmelia.PlayScene.MiniGame
{
    public partial class PlayerContents
    {
        // The kitchen sink's field: the water left in its basin when its game ended
        public MiniGameField SinkWashingDish =>
            Object.FindAnyObjectByType<WashingDish.WashingDish>(FindObjectsInactive.Include)?._miniGameManager;
    }
}
