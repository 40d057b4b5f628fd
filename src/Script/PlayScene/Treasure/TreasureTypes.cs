using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public interface ITreasureObject
    {
        TreasureObjectData Data { get; }
        int UniqueID => Data.TreasureObjectID;
        bool IsAlive => this is Component component && component != null && component.gameObject.activeInHierarchy;
        // the play scene the object lives in (none while it is not placed in a scene)
        Component PlayScene => this is Component component && component != null ? component.GetComponentInParent<PlaySceneHandler>(true) : null;
    }

    public enum AffectionType { CortanaAffection }
    public enum EquipmentID { IronSword, MonsterKingsSword }
    public enum StrategyID { S0 }
    public enum MaterialID { MagicCrystal }

    // A reward with a rolled amount: (reward, min, max) picks between min and max, min -1 gives max
    public partial struct RewardData
    {
        public int MinAmount;
        public int MaxAmount;

        public static implicit operator RewardData((RewardData reward, int min, int max) range)
        {
            var data = range.reward;
            data.MinAmount = range.min;
            data.MaxAmount = range.max;
            data.Amount = range.max;
            return data;
        }

        public RewardData Roll()
        {
            var data = this;
            if (MinAmount >= 0 && MaxAmount >= MinAmount) data.Amount = Random.Range(MinAmount, MaxAmount + 1);
            return data;
        }
    }

    public class GoldReward
    {
        public int Value;
        public void Give() => CostManager.Instance.GainCost(CostID.Gold, Value);
    }

    // The other rewards of the treasure table (affection, equipment, strategy, materials) are another game's: nothing in
    // this game holds or reads them, so giving one leaves the player's things as they are; only the gold reaches the player.
    public class AffectionReward { public AffectionReward(AffectionType type, int amount) { } public void Give() { } }
    public class EquipmentReward { public EquipmentReward(EquipmentID id, int count) { } public void Give() { } }
    public class StrategyReward { public StrategyReward(StrategyID id, int count) { } public void Give() { } }
    public class MaterialReward { public MaterialReward(MaterialID id, int count) { } public void Give() { } }

    public static class LocalizeKey
    {
        public const string AlertLocal = "Popup.Alert";
        public const string TreasureFail1_Local = "Treasure.Fail1";
        public const string TreasureFail2_Local = "Treasure.Fail2";
    }

    // An information popup (title and message keys) shown as a notice
    public class PopupData
    {
        public async UniTask Info(string titleKey, string messageKey)
        {
            CommonUIManager.Instance?.ShowNotice($"{LocalizeManager.LocalizeText(titleKey)}\n{LocalizeManager.LocalizeText(messageKey)}");
            await UniTask.Delay(System.TimeSpan.FromSeconds(2));
        }
    }

    // The town spot's treasure keeper: restocks the treasure objects each day and keeps the sectors frozen until then
    public class Spot_Town : MonoBehaviour, IDailyProcess
    {
        public static Spot_Town Instance { get; set; }
        public readonly HashSet<(SpotID, int)> FrozenSectors = new();

        public void Awake() => Instance = this;

        public void StockFreezeTreasureObject(SpotID spotID, int sectorID) => FrozenSectors.Add((spotID, sectorID));

        public void DailyProcess() => TreasureObjectHandler.DailyProcess();
    }

    // The detector belt the player wears to dig treasure: on while a Detector is held
    public class DarkSquareBelt
    {
        public bool IsActivatedBelt => DataManager.Instance.Item.UseItemCount(ItemID.Detector) > 0;

        // points the player at the belt (the detector sold at the convenience store)
        public UniTask GoBottomBelt()
        {
            CommonUIManager.Instance?.ShowNotice(LocalizeManager.LocalizeText("Treasure.NeedDetector"));
            return UniTask.CompletedTask;
        }
    }

    public static class TreasureSceneExtensions
    {
        static readonly DarkSquareBelt s_belt = new();

        extension(PlayManager playManager)
        {
            public DarkSquareBelt DarkSquareBelt => s_belt;
        }

        extension(TridentIns.SpotCore core)
        {
            public PlaySceneHandler CurrentScene => PlaySceneHandler.Instance;
        }

        // Registers a treasure object of the scene with the treasure handler (a fresh one waits for the daily restock);
        // the objects of a scene that is gone make way for the new scene's
        public static void BindObject(this PlaySceneHandler scene, TreasureObjectBase treasureObject)
        {
            foreach (var gone in TreasureObjectHandler._treasureObjectDatas.Keys.Where(t => t is Component c && c == null).ToList())
            {
                TreasureObjectHandler._treasureObjectDatas.Remove(gone);
                TreasureObjectHandler._treasureObjectStateDatas.Remove(gone);
            }
            TreasureObjectHandler.AddTreasureObject(treasureObject, treasureObject.Data);
        }
    }

    public static class TreasureExtensions
    {
        // Weighted pick (weights are relative), with the amount rolled
        public static RewardData RandomPick(this List<RandomData<RewardData>> datas)
        {
            var total = datas.Sum(d => d.Weight);
            var roll = Random.Range(0f, total);
            foreach (var data in datas)
            {
                if (roll < data.Weight) return data.Data.Roll();
                roll -= data.Weight;
            }
            return datas[^1].Data.Roll();
        }
    }

    public static class ObmeliaAppAssetHubModel
    {
        public static Material MaterialOutlineBaseGet() => Resources.Load<Material>("Materials/OutlineBase");
    }

    public partial class TreasureObject : IInitializable
    {
        // listed among the scene's managers (no sector class holds it): readied as lying in the main sector
        public override void Init() => Init(SectorID.Main);

        // readied by its sector: the spot's and sector's treasure, numbered by its place in the sector
        public override void Init(SectorID sectorID) =>
            Init(new TreasureObjectData(GetComponentInParent<Spot>(true)?.SpotID ?? SpotID.None, (int)sectorID, transform.GetSiblingIndex()));

        // the bubble shows while the object can be found
        public void RefreshTimely() => _bubble.SetActive(Interactable && TreasureObjectHandler._treasureObjectStateDatas.TryGetValue(this, out var state) && state.Available);
    }
}
