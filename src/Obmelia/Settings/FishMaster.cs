/*
 * Builds the fish book's data from FishingHandler's fish table and DataRepositoryManager's catch
 * records, and holds the small helpers the book's UI uses: sprite and sound loading by name,
 * localized text, list index checks, content scrolling and price text. The fish lists are Computed
 * values, so each read of Value runs the query again over the current table and catch counts
 * instead of keeping a list. The event classes at the end carry data only and have no behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.Settings
{
    // The fish book's view of the fish table (FishingHandler) and of the catches in the save data
    public class FishMaster : Singleton<FishMaster>
    {
        public readonly BookPlayData PlayData = new();

        public class Fish
        {
            public FishID FishID;
            public string NameKey;
            public string ImageName;
            public FishCatchPoint CatchPoint;
            public FishSize Size;
            public int SellPrice;
        }

        /// <summary>
        /// Builds a new Fish on every call from the handler's table entry, with the catch point
        /// fetched by a second lookup on the same handler.
        /// </summary>
        public Fish GetFish(FishID fishID)
        {
            var handler = FishingHandler.Instance;
            var data = handler.GetFishData(fishID);
            return new Fish
            {
                FishID = fishID, NameKey = data.NameKey, ImageName = data.ImageName,
                CatchPoint = handler.GetCatchPoint(fishID), Size = data.Size, SellPrice = data.SellPrice,
            };
        }

        public class BookPlayData
        {
            // every fish of the book, and the ones caught at least once
            public Computed<List<FishID>> ReactiveAllFishIDList { get; } = new(() => FishingHandler.Instance._fishes.Keys.ToList());
            /// <summary>
            /// A fish with no catch record counts as caught zero times and is left out. For
            /// example, CatchAmount 3 keeps the fish, and a null record drops it.
            /// </summary>
            public Computed<List<FishID>> ReactiveGetFishIDList { get; } = new(() => FishingHandler.Instance._fishes.Keys
                .Where(id => (DataRepositoryManager.Instance.GetFishingData(id)?.CatchAmount ?? 0) > 0).ToList());

            public FishRank GetCalculateFishRank(FishID fishID) => FishingHandler.Instance.GetFishData(fishID).Rank;

            // a rare-colour (irochi) fish
            public bool IsImmigrantFish(FishID fishID) => FishingHandler.Instance.IsIrochi(fishID);
        }
    }

    public class Computed<T>
    {
        public readonly Func<T> Get;
        public Computed(Func<T> get) => Get = get;
        /// <summary>
        /// Calls the function on every read and caches nothing, so two reads can differ if the fish
        /// table or the catches changed between them.
        /// </summary>
        public T Value => Get();
    }

    public static class IllustrationHelper
    {
        public static void ApplyFishSprite(FishMaster.Fish fish, Image image) => image.sprite = Resources.Load<Sprite>($"Sprites/Fish/{fish.ImageName}");
    }

    public static class LocalizedAssetLoader
    {
        public static string LocalizeText(string key) => LocalizeManager.LocalizeText(key);
    }

    public static class GDebug
    {
        public static void Log(string message) => Debug.Log(message);
    }

    public static class SoundHelper
    {
        public static void PlaySE(string name) => AudioManager.Instance?.PlaySE(Resources.Load<AudioClip>($"Sound/SE/{name}"));
    }

    // whether a billboard (notice board) window is open over the book
    public static class Billboard
    {
        public static bool AnyOpened;
    }

    public static class IllustrationExtensions
    {
        public static bool IsUsableIndex<T>(this List<T> list, int index) => index >= 0 && index < list.Count;

        // scrolls the content so the lines from..to (each as tall as this line) are in view
        public static void MoveContentRange(this Transform line, Transform content, int from, int to)
        {
            var height = line is RectTransform rect ? rect.rect.height : 0f;
            content.localPosition = new Vector3(content.localPosition.x, from * height, content.localPosition.z);
        }

        /// <summary>
        /// N0 adds the current culture's thousands separator and no decimals, so 12500 gives
        /// "12,500 G" under an English culture.
        /// </summary>
        public static string ToPriceExpression(this int price) => $"{price:N0} G";
    }

    public class RequestCloseHeroineBookEvent { }
    public class AfterSceneLoadEvent { }
    public class AfterSceneCompleteLoadEvent { }
    public class LanguageChangedEvent { }

    public class FishGetEvent
    {
        public FishID FishID;
        public bool IsInitialize;
    }

    public class AfterFocusModeEvent
    {
        public bool IsAnimation;
    }
}
