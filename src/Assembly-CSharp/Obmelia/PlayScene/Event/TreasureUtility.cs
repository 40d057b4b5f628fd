using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The shared parts of the second treasure nights: the shrine (or the garden) lights up, then its timeline plays
    public static class TreasureUtility
    {
        public const int PLAY_TREASURE_02_EVENT_START_DELAY_IN_MILLISECONDS = 1000;
        public const float TimelineSeconds = 3f;

        public static UniTask TreasureEvent02_ShineShrineTask(GameObject eventShrine, bool skipTimeline) => PlayStage(eventShrine, skipTimeline);

        public static UniTask TreasureEvent02_InGardenTask(GameObject eventPlayerHome, bool skipTimeline) => PlayStage(eventPlayerHome, skipTimeline);

        // The stage shows for the timeline's length; the gallery (or a replay) only shows it
        static async UniTask PlayStage(GameObject stage, bool skipTimeline)
        {
            stage.SetActive(true);
            if (!skipTimeline) await UniTask.Delay(TimeSpan.FromSeconds(TimelineSeconds));
        }
    }
}
