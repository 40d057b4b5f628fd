/*
 * Models the rewards that a seal-gacha bread can hold and plays the bread's opening. StartGacha in
 * SealGachaUI resets the drawn sticker and, for a sticker reward, sets the album and calls
 * SealGacha.ForceRefreshGacha, which draws one of that album's four stickers from
 * ItemManager._items. The draw is stored both on SealGacha and on the album's SealGroup.Drawn, so
 * a later IncreaseLimit can add that sticker to the box. IsGachaEnd is false while the animation
 * runs, and SealGacha.PlayContent waits on it.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Evlevex.PlayScene;
using Obmelia.PlayScene.ConvenienceStore.MainSector;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Content
{
    // Sticker albums of the bread: each holds four of the seal items
    public enum SealID { MemorialPhotoAlbum, Game }

    public class RewardData
    {
        public RewardType rewardType;
        public int Count;
        public string IconAssetID;

        public RewardData(RewardType rewardType, int count)
        {
            this.rewardType = rewardType;
            Count = count;
            // The icon key comes from the enum name: RewardType.Seal gives "RewardSeal", which
            // SpriteHelper loads from Resources at "Icons/RewardSeal".
            IconAssetID = $"Reward{rewardType}";
        }
    }

    public class SealRewardData : RewardData
    {
        public SealID sealID;
        /// <summary>
        /// A sticker reward is always one item of type Seal; the album to draw from is its only
        /// data.
        /// </summary>
        public SealRewardData(SealID sealID) : base(RewardType.Seal, 1) => this.sealID = sealID;
    }

    public static class RandomGenerator
    {
        // Weighted pick; the weights are relative (normalized) when normalize is set, else percents
        public static T Get<T>(List<RandomData<T>> datas, bool normalize)
        {
            // Example with normalize set and weights 30 and 70: the total is 100 and a roll of 45
            // passes the first entry (45 ≥ 30), leaving 15 < 70, so the second entry is picked.
            // Without normalize the total is fixed at 100, so weights summing below 100 leave
            // rolls that no entry catches.
            var total = normalize ? datas.Sum(d => d.Weight) : 100f;
            var roll = Random.Range(0f, total);
            foreach (var data in datas)
            {
                if (roll < data.Weight) return data.Data;
                roll -= data.Weight;
            }
            // Reached when the roll is not below any remaining weight, for example weights 20 and
            // 30 with normalize off and a roll of 80; the last entry is returned then.
            return datas[^1].Data;
        }
    }

    public static class SpriteHelper
    {
        public static Sprite GetSprite(string assetID) => Resources.Load<Sprite>($"Icons/{assetID}");
    }

    // The play scene's costs, stickers, heroines and messages as the contents use them
    public static class Core
    {
        public class CostHandle
        {
            public readonly CostID ID;
            public CostHandle(CostID id) => ID = id;
            public bool Use(int amount) => CostManager.Instance.UseCost(ID, amount);
            public bool Gain(int amount) => CostManager.Instance.GainCost(ID, amount);
        }

        public class CharacterHandle
        {
            public readonly CharacterID ID;
            public CharacterHandle(CharacterID id) => ID = id;

            public void GainFavor(int amount)
            {
                // A character with no saved data gets no favour; otherwise the change is read,
                // added and written back through the repository.
                var dto = DataRepositoryManager.Instance.GetCharacterData(ID);
                if (dto == null) return;
                dto.Affection += amount;
                DataRepositoryManager.Instance.UpdateCharacterData(dto);
            }
        }

        /// <summary>
        /// Returns null while no CostManager exists, so callers must check before calling Use or
        /// Gain.
        /// </summary>
        public static CostHandle GetCost(CostID id) => CostManager.Instance != null ? new CostHandle(id) : null;
        /// <summary>
        /// Each SealID value has an entry in ItemManager._items, so the dictionary indexer finds
        /// it.
        /// </summary>
        public static ItemManager.SealGroup GetSeal(SealID id) => ItemManager.Instance._items[id];
        public static CharacterHandle GetCharacter(CharacterID id) => new(id);
        /// <summary>
        /// The dialogue is started without awaiting it, so the caller goes on at once.
        /// </summary>
        public static void CreateDialogue(string text) => CommonUIManager.Instance.StartDialogue(new DialogueData("", text)).Forget();
        public static void CreateHintNotification(string text, Sprite icon) => CommonUIManager.Instance.ShowNotice(text);
    }

    public partial class SealGacha
    {
        public class UIRefresher
        {
            readonly System.Action _refresh;
            public UIRefresher(System.Action refresh) => _refresh = refresh;
            public void RefreshUI() => _refresh();
        }

        /// <summary>
        /// Set in Awake; GachaManager.ForceRefreshGacha depends on it being set before its call.
        /// </summary>
        public static SealGacha Current { get; private set; }

        // The sticker in the bread being opened (None: the bread holds gold or favour instead)
        public ItemID GachaItemID = ItemID.None;
        public SealID ItemSelectMethod;

        /// <summary>
        /// Each read builds a new refresher. The image gets no sprite when GachaItemID has no entry
        /// in _seal sprites, such as None for a gold or favour bread.
        /// </summary>
        public UIRefresher SealUI => new(() => _sealGachaUI._sealImage.sprite = _sealGachaUI._sealSprites.TryGetValue(GachaItemID, out var sprite) ? sprite : null);

        // The bread shelf is clickable while the player can pay for a bread
        public UIRefresher GachaActionUI => new(() =>
        {
            // Example: with NeedGold 100, a player holding 99 gold gets every bread disabled, and
            // one holding 100 gets them enabled.
            foreach (var bread in FindObjectsOfType<ConvenienceStoreSealBread>()) bread.Interactable = CostManager.Instance.GetHaveAmount(CostID.Gold) >= NeedGold;
        });

        public void Awake() => Current = this;

        // Draws the sticker of the chosen album
        public void ForceRefreshGacha()
        {
            var group = ItemManager.I._items[ItemSelectMethod];
            // The index comes from the named random stream over the group's item count. If
            // TryGetValueFromIndex finds no item there, itemID stays at its default.
            group._items.TryGetValueFromIndex(RandomManager.GetRandom(RandomManager.Type.Items, "SealGacha_Seal").Range(0, group._items.Count), out ItemID itemID);
            // Setting Drawn as well lets SealGroup.IncreaseLimit add exactly this sticker later.
            GachaItemID = group.Drawn = itemID;
        }

        // The bread animation starts the content itself: a running gacha is not started again
        public override void PlayContent()
        {
            // A second start while the bread is still opening does nothing.
            if (_sealGachaUI.IsGachaEnd) base.PlayContent();
        }
    }

    public class GachaManager
    {
        public static GachaManager I { get; } = new();
        public void ForceRefreshGacha() => SealGacha.Current.ForceRefreshGacha();
    }
}

namespace Obmelia.PlayScene
{
    public partial class SealGachaUI
    {
        public bool IsGachaEnd { get; set; } = true;

        // Opens the bread: a sticker reward shows its drawn sticker, other rewards an empty wrapper
        public void StartGacha(Content.RewardData data)
        {
            IsGachaEnd = false;
            gameObject.SetActive(true);
            // Cleared first so a gold or favour bread does not show the sticker from the previous
            // opening.
            _sealGacha.GachaItemID = ItemID.None;
            if (data is Content.SealRewardData seal)
            {
                _sealGacha.ItemSelectMethod = seal.sealID;
                _sealGacha.ForceRefreshGacha();
            }
            // Started without awaiting, so StartGacha returns while the animation plays.
            Play(_sealGacha.GachaItemID).Forget();
        }

        async UniTaskVoid Play(ItemID itemID)
        {
            await PlayGachaAnimation(itemID);
            // Only after the animation does PlayContent accept a new start, and the panel hides.
            IsGachaEnd = true;
            gameObject.SetActive(false);
        }

        public void EndGacha()
        {
            // Completing the sequence jumps the animation to its end; the flag is set here too, so
            // a new start is accepted at once.
            _gachaSequence?.Complete();
            IsGachaEnd = true;
        }
    }

    public static class Easing
    {
        public const Ease OutExpo = Ease.OutExpo, InExpo = Ease.InExpo, OutElastic = Ease.OutElastic;
    }

    public static class SealGachaExtensions
    {
        public static Sequence CreateShowSequence(this CanvasGroup group, string id, float duration)
        {
            // The object is activated before the fade, so the fade in from 0 to 1 is visible.
            group.gameObject.SetActive(true);
            return DOTween.Sequence(id).Append(group.DOFade(1f, duration).From(0f));
        }

        public static Sequence CreateHideSequence(this CanvasGroup group, string id, float duration) =>
            DOTween.Sequence(id).Append(group.DOFade(0f, duration)).AppendCallback(() => group.gameObject.SetActive(false));

        // Fades the button's image
        public static TweenerCore<float> DOFade(this Button button, float alpha, float duration) => button.image.DOFade(alpha, duration);

        public static void KillDelete(this Tween tween) => tween?.Kill();

        public static bool TryGetValueFromIndex<T>(this IReadOnlyList<T> list, int index, out T value)
        {
            // Example: index 4 on a four-sticker album is out of range, giving false and the
            // default value.
            var found = index >= 0 && index < list.Count;
            value = found ? list[index] : default;
            return found;
        }
    }

    public partial class ItemManager
    {
        public class SealGroup
        {
            public readonly List<ItemID> _items;
            /// <summary>
            /// Stays None until ForceRefreshGacha draws from this album; while it is None,
            /// IncreaseLimit returns false and adds nothing.
            /// </summary>
            public ItemID Drawn = ItemID.None;
            public SealGroup(params ItemID[] items) => _items = items.ToList();

            // Puts the drawn sticker into the box
            public bool IncreaseLimit(int count) => Drawn != ItemID.None && I.IncreaseIHave(Drawn, count);
        }

        /// <summary>
        /// Four stickers per album; the draw's index range is taken from these list lengths.
        /// </summary>
        public readonly Dictionary<Content.SealID, SealGroup> _items = new()
        {
            { Content.SealID.MemorialPhotoAlbum, new(ItemID.SealA, ItemID.SealB, ItemID.SealC, ItemID.SealD) },
            { Content.SealID.Game, new(ItemID.SealE, ItemID.SealF, ItemID.SealG, ItemID.SealH) },
        };
    }
}
