using SkySystem.Spine;
using UnityEngine;

namespace Obmelia
{
    // The rest of ScenarioSceneHandler: the screen director and the extra-mode manager it shares with the title.
    public partial class ScenarioSceneHandler
    {
        [SerializeField] public ScreenDirector gameManager;

        [SerializeField] public JumpScriptManager jumpScriptManager;

        // True while no message is shown in the scenario
        public bool IsScenarioNoneChat() => _advEngine == null || _advEngine.IsEndScenario;
    }
}
