using System;
using Obmelia.PlayScene.LightHouse.Outside;

namespace Obmelia.PlayScene.Mission
{
    // The play scenes a mission watches: tells when one ends and how far its chore is done
    public class SceneManager
    {
        public static SceneManager Instance { get; } = new();

        public event Action OnSceneEnd;

        public void EndScene() => OnSceneEnd?.Invoke();

        public ClearProgress GetClearProgress(SceneID sceneID) => sceneID switch
        {
            SceneID.LightHouseScene => new ClearProgress(DataRepositoryManager.Instance.GetLighthouseCleaningData().LastCleanCount, LightHouseCleaning.MaxCleanCount),
            _ => new ClearProgress(0, 0),
        };
    }
}
