using System.Threading;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Manager;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.HeroineShiningObjectMission
{
    public abstract partial class HeroineShiningObjectMission
    {
        public CancellationTokenSource _cts;

        // The mission's stored data (a capture; favour and properties are written through)
        public MissionDTO DTO => MissionDTO;

        // Favour the difficulty adds on top of the base
        public int MissionFavor => DifficultyHandler.CalcurateFavor(BaseIncreaseFavor) - BaseIncreaseFavor;

        // No talk is playing any more
        public bool IsWaiting => DialogueManager.Instance == null || !DialogueManager.Instance.IsPlaying();

        // Difficulty follows the heroine's favour
        public virtual void InitDifficulty() =>
            DifficultyHandler.Difficulty = (DataRepositoryManager.Instance.GetCharacterData(CharacterID)?.Favor ?? 0) switch
            {
                < 100 => MissionDifficulty.Easy,
                < 150 => MissionDifficulty.Normal,
                _ => MissionDifficulty.Hard,
            };

        // Waits until every sparkle lent to the heroine is found, then ends the mission
        public async UniTask DetectComplete(CancellationToken token)
        {
            await UniTask.WaitUntil(() => ShiningObjectController.Instance != null && ShiningObjectController.Instance.GetAvailableCount(CharacterID) <= 0, cancellationToken: token);
            await MissionManager.Instance.CompleteMission(_id);
        }

        public static void GuideLog(params string[] parts) => Debug.Log($"[Guide] {string.Join(" ", parts)}");
    }
}
