using System;
using Obmelia.PlayScene.LightHouse.Outside;

namespace Obmelia.PlayScene.Mission
{
    // The play scenes a mission watches: tells when one ends and how far its chore is done
    public class SceneManager
    {
        public static SceneManager Instance { get; } = new();

        public event Action OnSceneEnd;

        // At night the player is in bed (the bedtime events play before the next day); the play scene is the event driver's
        public bool IsSleeping => TimeManager.Instance != null && TimeManager.Instance.CurrentTime == TimeID.Night;
        public UnityEngine.GameObject gameObject => EventManager.Instance != null ? EventManager.Instance.gameObject : null;

        public void EndScene() => OnSceneEnd?.Invoke();

        public ClearProgress GetClearProgress(SceneID sceneID) => sceneID switch
        {
            SceneID.LightHouseScene => new ClearProgress(DataRepositoryManager.Instance.GetLighthouseCleaningData().LastCleanCount, LightHouseCleaning.MaxCleanCount),
            _ => new ClearProgress(0, 0),
        };
    }
}
