using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GPM.Perspective.View.Category;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia
{
    // The treasure events' short names for the game's state: the clock, where the player is, the heroines' poses and the save
    public static partial class Env
    {
        public static class Time
        {
            public class Clock
            {
                // when the time of day last changed (seconds of play)
                public float TimeFixedDuration;
            }

            static TimeManager _manager;
            static TimeID _time;
            static float _fixedAt;

            /// <summary>
            /// A change is dated when a call first sees it, not when it happened; with no
            /// TimeManager the last mark (0 at first) is returned.
            /// </summary>
            public static Clock Maybe()
            {
                var manager = TimeManager.Instance;
                // A new TimeManager or a new time of day resets the mark.
                if (manager != null && (manager != _manager || manager.CurrentTime != _time))
                {
                    _manager = manager;
                    _time = manager.CurrentTime;
                    _fixedAt = UnityEngine.Time.time;
                }
                // This holds the Time.time mark, not a span, e.g. 120 for a change first seen 120
                // s into play, until the next change.
                return new Clock { TimeFixedDuration = _fixedAt };
            }
        }

        public static class Category
        {
            public enum CategoryID { None, Home, Kitchen, Beach }

            // The kitchen's tableware shows how far the treasure story has come
            public static int Tableware { get; private set; }

            public static UniTask ChangeTableware(int stage)
            {
                // Negative stages clamp to 0, e.g. -2 gives 0.
                Tableware = Mathf.Max(0, stage);
                return UniTask.CompletedTask;
            }
        }

        public static class Checker
        {
            // the heroine wears her dress in the treasure scenes once a heroine is the player's partner
            public static bool IsGravureThinkingPoint => IsHoneyView;
            /// <summary>
            /// False when there is no CharacterManager.
            /// </summary>
            public static bool IsHoneyView => CharacterManager.Instance != null && CharacterManager.Instance.CoupleCount() > 0;
        }

        public static class BgmParam
        {
            public enum BgmID { None, BGM_Hano_27, BGM_Hano_A_28, BGM_park_day }
        }

        public static class LayerCore
        {
            public enum LayerCoreID { None, InterestBlack }
        }

        public static class Character
        {
            // the pose a heroine stands in for a line
            public enum SpotID { Stand_Normal_01_Left, Wear_Dress_Fullbody_01_Left, Think }

            public static readonly Dictionary<CharacterID, Vector3> Positions = new();

            // a heroine of the scene stands at the point (a heroine the scene shows moves there)
            public static UniTask MoveAt(CharacterID characterID, Vector3 position)
            {
                // The position is stored even when the heroine isn't in the scene.
                Positions[characterID] = position;
                var manager = CharacterManager.Instance;
                // localPosition, so the point is relative to the heroine's parent.
                if (manager != null && manager._characters != null && manager._characters.TryGetValue(characterID, out var character) && character != null)
                    character.transform.localPosition = position;
                return UniTask.CompletedTask;
            }
        }

        public static partial class Save
        {
            /// <summary>
            /// _sleepCount is CurrentDay - 1, e.g. day 3 gives 2; it is 0 without a TimeManager.
            /// </summary>
            public static class General
            {
                // nights slept: the first day has none
                public static int _sleepCount => TimeManager.Instance != null ? TimeManager.Instance.CurrentDay - 1 : 0;
            }

            public static partial class EventSave
            {
                public static void CompleteTreasureEvent(EventID eventID)
                {
                    // Skipped while a GallerySceneHandler exists, so replays in the gallery do not
                    // complete events.
                    if (EventManager.Instance != null && GallerySceneHandler.Instance == null) EventManager.Instance.CompleteEvent(eventID).Forget();
                }
            }

            // Flags the treasure events leave in the story's record
            public static class ControllMemory
            {
                /// <summary>
                /// The flag is stored under the enum name as its key.
                /// </summary>
                public static void SetControllMemoryData(DataControllMemory.DataControllMemoryID id, bool value) => StoryManager.Instance.Store.SetValue(id.ToString(), value);
            }

            /// <summary>
            /// The track flag's key is the type, then the id, e.g. "{type}_BGM_park_day".
            /// </summary>
            public static class GallerySave
            {
                // an event's scene opens in the gallery; a heard track is kept for the music room
                public static void SetGalleryFlag(EventID eventID, GalleryType type) => ScenarioManager.Instance?.EnableGalleryScene(eventID.ToString());
                public static void SetGalleryFlag(BgmParam.BgmID bgmID, GalleryType type) => Obmelia.PlayScene.SaveData.EventData.SetFlag($"{type}_{bgmID}");
            }

            public static class ClearLogSave
            {
                /// <summary>
                /// The key is "ClearLog_" followed by the event id's name.
                /// </summary>
                public static void SetClearLogFlag(EventID eventID) => Obmelia.PlayScene.SaveData.EventData.SetFlag($"ClearLog_{eventID}");
            }
        }
    }
}
