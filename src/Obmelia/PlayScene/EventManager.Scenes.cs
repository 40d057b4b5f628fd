/*
 * Plays story scenes for EventManager. The cast held on GameSystem is passed to the scenario as
 * numbered Character and Emotion parameters before the scene's label runs, and each finished scene
 * is appended to PlayedScenes.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Mission.Deliver;

namespace Obmelia.PlayScene
{
    public partial class EventManager
    {
        public static EventManager instance => Instance;

        public SceneEventData eventData => GameSystem.Instance.SceneCast;

        // The story scenes played this play, in order
        public readonly List<CommonSceneEventID> PlayedScenes = new();

        // Plays a story scene (scenario label Scene.<id>, its cast as parameters); the player stands still meanwhile
        public async UniTask StartSceneEvent(CommonSceneEventID sceneID)
        {
            var move = GameSystem.Instance.Player.moveController.CanMove;
            move.Value = false;
            var cast = eventData;
            var scenario = ScenarioManager.Instance;
            if (scenario != null)
            {
                for (int i = 0; i < cast.Characters.Count; i++)
                {
                    scenario.SetParameter($"Character{i}", cast.Characters[i].ToString());
                    // A character index with no emotion entry gets the default emotion value from
                    // GetValueOrDefault.
                    scenario.SetParameter($"Emotion{i}", cast.Emotions.GetValueOrDefault(i).ToString());
                }
                await scenario.StartScenario($"Scene.{sceneID}");
            }
            // The scene is recorded as played even when no ScenarioManager exists and nothing was
            // shown.
            PlayedScenes.Add(sceneID);
            move.Value = true;
        }
    }
}
