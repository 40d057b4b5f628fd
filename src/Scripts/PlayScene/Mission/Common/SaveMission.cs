using Obmelia;
using Obmelia.PlayScene;

namespace PelleTec.Util.Saver
{
    // A saved copy of a mission's state and the mini-game it sent the player to
    public class SaveMission
    {
        public MissionDTO DTO;
        public MiniGameDTO miniGameDTO;
    }
}
