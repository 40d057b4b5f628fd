/*
 * Short-name aliases that let mission code reach the player manager and its mission player.
 */
using Obmelia.PlayScene.Mission.Deliver;

namespace Obmelia.PlayScene
{
    public partial class PlayerManager
    {
        public static PlayerManager instance => Instance;

        public MissionPlayer player => GameSystem.Instance.Player;
    }
}
