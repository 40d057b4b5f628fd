/*
 * FishData is a value type describing a catchable item: its text keys, rank, size, type, irochi
 * link, item and price. FishingHandler is a singleton keyed by FishID over Fish prefabs; it reads
 * their data, follows irochi links, finds catch points and builds badge names. CatchFish is the
 * write path. For a positive amount it marks a story question for each Etc item, bumps the catch
 * log and adds items, then publishes catch events and saves. ResetSubject swaps the catch
 * observable, so callers must subscribe again through OnFishCatch afterwards.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Obmelia.PlayScene.Content.Fishing
{
    using UnityEngine;

    public struct FishData
    {
        public string NameKey;
        public string ImageName;
        public string DescriptionKey;
        public FishRank Rank;
        public FishSize Size;
        public FishType Type;
        /// <summary>
        /// FishID.NonFish means this entry links to no other fish; IsIrochi and NonIrochiFishID
        /// both rely on that.
        /// </summary>
        public FishID IrochiID;
        public ItemID ItemID;
        public int SellPrice;

        public FishData(string nameKey, string imageName, string descriptionKey, FishRank rank, FishSize size, FishType type, ItemID itemID, int sellPrice)
        {
            NameKey = nameKey;
            ImageName = imageName;
            DescriptionKey = descriptionKey;
            Rank = rank;
            Size = size;
            Type = type;
            IrochiID = FishID.NonFish;
            ItemID = itemID;
            SellPrice = sellPrice;
        }

        public FishData(string nameKey, string imageName, string descriptionKey, FishRank rank, FishSize size, FishID irochiID, ItemID itemID, int sellPrice)
        {
            NameKey = nameKey;
            ImageName = imageName;
            DescriptionKey = descriptionKey;
            Rank = rank;
            Size = size;
            // Type comes from the linked ID, not from this entry: Garbage when
            // irochiID.IsGarbageFish() holds, otherwise Fish. This constructor never yields Etc.
            Type = irochiID.IsGarbageFish() ? FishType.Garbage : FishType.Fish;
            IrochiID = irochiID;
            ItemID = itemID;
            SellPrice = sellPrice;
        }

        public FishData(string nameKey, string imageName, string descriptionKey, FishRank rank, FishSize size, FishType type, FishID irochiID, ItemID itemID, int sellPrice)
        {
            NameKey = nameKey;
            ImageName = imageName;
            DescriptionKey = descriptionKey;
            Rank = rank;
            Size = size;
            Type = type;
            IrochiID = irochiID;
            ItemID = itemID;
            SellPrice = sellPrice;
        }
    }
    
    /// <summary>
    /// 釣り動作を管理するシングルトン
    /// </summary>
    public class FishingHandler : MonoBehaviourSingleton<FishingHandler>,
        IInitializable
    {
        // 登場魚データ
        [SerializeField]
        public SerializedDictionary<FishID, Fish> _fishes = new SerializedDictionary<FishID, Fish>();

        public Observable<FishID> _onFishCatch = new Observable<FishID>();

        /// <summary>
        /// The getter returns whatever the field holds at read time, so a subscription made before
        /// ResetSubject stays on the old, disposed instance.
        /// </summary>
        public IObservable<FishID> OnFishCatch => _onFishCatch;

        public void Init()
        {
        }

        public void ResetSubject()
        {
            // The old subject is disposed before being replaced, so events published later never
            // reach its subscribers.
            _onFishCatch.Dispose();

            _onFishCatch = new Observable<FishID>();
        }

        public FishData GetFishData(FishID fishID)
        {
            return _fishes[fishID].Data();
        }

        public Fish GetFishPrefab(FishID fishID)
        {
            return _fishes[fishID];
        }

        /// <summary>
        /// True whenever this fish's IrochiID is anything other than NonFish.
        /// </summary>
        public bool IsIrochi(FishID fishID)
        {
            bool result;

            var fish = _fishes[fishID].Data();

            if(FishID.NonFish == fish.IrochiID) result = false;
            else result = true;

            return result;
        }

        /// <summary>
        /// Follows IrochiID links until it reaches an entry whose link is NonFish, and returns that
        /// entry's ID. For example, A→B where B links to NonFish returns B. The links must end in
        /// NonFish, or the loop never terminates.
        /// </summary>
        public FishID NonIrochiFishID(FishID fishID)
        {
            var id = fishID;

            var fish = _fishes[fishID].Data();

            if(fish.IrochiID == FishID.NonFish) return id;

            while(fish.IrochiID != FishID.NonFish)
            {
                id = fish.IrochiID;

                fish = _fishes[fish.IrochiID].Data();
            }

            return id;
        }

        public FishCatchPoint GetCatchPoint(FishID fishID)
        {
            // Flattens the random points of every prefab and takes the first whose FishID matches.
            // It yields the type's default value when none does.
            var point = _fishes.Serialize()
            .SelectMany(f => f.Value._randomPoints)
            .Where(p => p.FishID == fishID)
            .FirstOrDefault();

            return point;
        }

        public string GetBadgeImageName(FishID fishID)
        {
            var fish = GetFishData(fishID);

            // For example, rank Epic gives "epic_badge"; Garbage types replace this with
            // "Garbage_badge" below.
            string imgName = $"{fish.Rank.ToString().ToLower()}_badge";

            if(fish.Type == FishType.Garbage)
                imgName = $"Garbage_badge";

            return imgName;
        }

        public int IrochiProb => 100;

        /// <summary>
        /// Distinct keeps first-seen order, so ranks appear in the order their first prefab is
        /// enumerated.
        /// </summary>
        public List<FishRank> AvailableFishRanks => _fishes.Serialize()
            .Select(f => f.Value.Data().Rank)
            .Distinct()
            .ToList();

        public bool CatchFish(FishID fishID, int amount)
        {
            bool result;
            ItemID item;

            // An amount of zero or less returns false with no side effects.
            if(0 < amount)
            {
                // Only Etc item IDs mark a story question; Etc_Bottle and Etc_Plastic mark the
                // same one.
                if(fishID == FishID.Etc_Paper)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_Paper13_1);
                }
                else if(fishID == FishID.Etc_Shoe)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_BlackBrackShoe11_1);
                }
                else if(fishID == FishID.Etc_Can)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_Can9_1);
                }
                else if(fishID == FishID.Etc_Carton)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_BlackCoin10_1);
                }
                else if(fishID == FishID.Etc_Bottle)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_Plastic15_1);
                }
                else if(fishID == FishID.Etc_Card)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_Card12_1);
                }
                else if(fishID == FishID.Etc_Toothbrush)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_Toothbrush20_1);
                }
                else if(fishID == FishID.Etc_Sock)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_BlackInaSock14_1);
                }
                else if(fishID == FishID.Etc_Plastic)
                {
                    MonoBehaviourSingleton<AccessorFactory>.I.StoryAccessor.SucceedQuestionID(QuestionID.Feta_Princess_Plastic15_1);
                }

                item = GetFishData(fishID).ItemID;

                var log = DataRepositoryManager.Instance.GetFishingData(fishID);
                // The catch log grows by one per call whatever the amount, while items grow by
                // amount. For example, amount 3 adds 1 to CatchAmount and 3 items.
                log.CatchAmount++;
                DataRepositoryManager.Instance.UpdateFishingData(log);
                ItemManager.Instance.IncreaseIHave(item, amount);

                // Every successful catch publishes the fish ID and then the three aggregate IDs,
                // whatever the fish's type.
                _onFishCatch.OnNext(fishID);
                _onFishCatch.OnNext(FishID.AmountCaught);
                _onFishCatch.OnNext(FishID.AmountCaughtGarbage);
                _onFishCatch.OnNext(FishID.AmountCaughtFish);

                // Saving comes after the log, items and events are all updated.
                GameManager.Instance.SaveGame();

                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
