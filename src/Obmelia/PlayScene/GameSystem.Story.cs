using Obmelia.PlayScene.Mission.Deliver;
using Obmelia.PlayScene.Mission.Reward;

namespace Obmelia.PlayScene
{
    public partial class GameSystem
    {
        // The story missions' parts of the play scene (made anew with each play scene)
        public readonly ActorManager Actors = new();
        public readonly InputedCameraManager Camera = new();
        public readonly PlayerAreaSearch AreaSearch = new();
        public readonly MapManager Maps = new();
        public readonly MailManager Mail = new();
        public readonly MissionPlayer Player = new();
        /// <summary>
        /// EventManager.eventData hands this to StartSceneEvent as the scene's cast.
        /// </summary>
        public readonly SceneEventData SceneCast = new();
        public readonly CookingSequenceUI Cooking = new();
        // the cooking safety talks are heard once a play
        public bool CookSafetyHeard;
    }
}
