/*
 * Holds the current mission but reports it only while the mission manager still runs it. Saving
 * snapshots that mission's DTO and its mini-game DTO, lets the caller edit the snapshot, then
 * reports done.
 */
using Obmelia;
using System;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Mission;
using PelleTec.Util.Puzzle;
using PelleTec.Util.Saver;

namespace PelleTec.Util
{
    // The mission the player is working on, a saved copy of its state, and the detections missions wait for
    public static class MissionUtil
    {
        public static MissionBase Current;
        public static SaveMission Saved { get; private set; }

        public static event Action<CollectableID> CollectableOrMiniGameDetectComplete;

        public static MissionBase CurMission() => Current != null && MissionManager.IsRunning(Current.ID) ? Current : null;

        /// <summary>
        /// With no subscribers the detection is dropped.
        /// </summary>
        public static void DetectComplete(CollectableID collectableID) => CollectableOrMiniGameDetectComplete?.Invoke(collectableID);

        public static void SeveCurMissionState(Action<SaveMission> edit, Action onSaved)
        {
            // With no running mission nothing is saved and neither callback runs.
            if (CurMission() is not { } mission) return;
            Saved = new SaveMission { DTO = mission.DTO, miniGameDTO = mission.DTO.miniGameDTO };
            edit?.Invoke(Saved);
            onSaved?.Invoke();
        }

        public static void RemoveSaveCurMission() => Saved = null;
    }
}
