/*
 * Adds the farm's shared state and view helpers to FarmHandler and Farm. FarmData holds the crops,
 * and a lazily made FarmModel sends a Grow click on a plot to Interact. Two weighted tables decide
 * which crop comes up and how many. RefreshFarm sets a plot's sprite, and its sow and harvest
 * bubbles, from the stored FarmState and the list of equipped plots. Sprites load from Resources
 * by item name, and SpriteOutline keeps a plain on/off flag for hover outlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public enum ViewFlag { Grow }

    public partial class FarmHandler
    {
        // What the farm shows: the crop last handled, the crops ready to harvest, the fertilizers
        public class FarmData
        {
            public ItemID CurrentItemID = ItemID.None;
            public readonly List<ItemID> BloomItemList = new();
            public readonly List<ItemID> AssociatedItemList = new() { ItemID.FertilizerSmall, ItemID.FertilizerBig };
        }

        // A click on a plot asks for its view to change; Grow works the plot
        public class FarmModel
        {
            readonly FarmHandler _handler;
            public FarmModel(FarmHandler handler) => _handler = handler;

            /// <summary>
            /// Any flag other than Grow returns false without touching the handler; with Grow the
            /// result is whatever Interact reports for that plot.
            /// </summary>
            public bool UpdateView(ViewFlag flag, FarmID farmID) => flag == ViewFlag.Grow && _handler.Interact(farmID);
        }

        public const int ExpandGoldUnit = 1000;

        public readonly FarmData _farmData = new();
        public Farm _currentItemFarm;
        public FarmModel _model;
        /// <summary>
        /// ??= builds the model on first read and returns the same one afterwards, bound to this
        /// handler.
        /// </summary>
        public FarmModel Model => _model ??= new FarmModel(this);

        /// <summary>
        /// The weights total 100 (25+20+20+15+10+10), so Tomato comes up about a quarter of the
        /// time and Daikon or EggPlant about a tenth each.
        /// </summary>
        public readonly List<RandomData<ItemID>> _cropSeedRandomDatas = new()
        {
            new(ItemID.Tomato, 25), new(ItemID.Zucchini, 20), new(ItemID.Potato, 20), new(ItemID.Onion, 15), new(ItemID.Daikon, 10), new(ItemID.EggPlant, 10),
        };

        public FarmHandler()
        {
            // One crop half the time, two 35% and three 15%; these weights also total 100.
            CropAmountRandomDatas = new() { new(1, 50), new(2, 35), new(3, 15) };
        }

        // Weighted pick (the weights are percents summing to 100)
        public static T Pick<T>(List<RandomData<T>> datas) => datas.GetRandomData();

        /// <summary>
        /// A plot is available only if the equip data lists its id, and both bubbles in RefreshFarm
        /// depend on this.
        /// </summary>
        public bool IsAvailable(FarmID farmID) => DataRepositoryManager.Instance.GetFarmEquipData().AvailableFarmIDs.Contains(farmID);

        // The plot's picture and bubbles follow its state
        public void RefreshFarm(FarmID farmID)
        {
            // Plots that are not registered in _farms, or whose entry is null, are left untouched.
            if (!_farms.TryGetValue(farmID, out var farm) || farm == null) return;
            var state = DataRepositoryManager.Instance.GetFarmData(farmID).State;
            farm._spriteRenderer.sprite = GetFarmSprite(farmID);
            farm.RefreshTimely();
            // The `is Empty or Max` pattern binds before &&. An available Seeded plot shows
            // neither bubble, and a Grown one shows only the harvest bubble.
            farm._canGrowBubble.SetActive(IsAvailable(farmID) && state is FarmState.Empty or FarmState.Max);
            farm._canGetBubble.SetActive(IsAvailable(farmID) && state == FarmState.Grown);
        }
    }

    public partial class Farm
    {
        [SerializeField] public SpriteOutline _spriteOutline;
        [SerializeField] public GameObject _highlight;

        /// <summary>
        /// The list lives in the shared play-time data, so every Farm reads and adds to the same
        /// list.
        /// </summary>
        public List<ITimelyRefresh> TimelyRefreshes => DataManager.Instance.Play.Time._timelyRefreshes;
    }

    public static class FarmSpriteExtensions
    {
        /// <summary>
        /// Sprites are found by name, e.g. ItemID.Tomato loads Images/Farm/Grown_Tomato;
        /// Resources.Load returns null when no sprite has that path.
        /// </summary>
        public static Sprite BloomSprite(this ItemID itemID) => Resources.Load<Sprite>($"Images/Farm/Grown_{itemID}");
        public static Sprite UnbloomSprite(this ItemID itemID) => Resources.Load<Sprite>("Images/Farm/Seeded");
        /// <summary>
        /// Runs the action on the value, so a call can be chained onto the end of an expression.
        /// </summary>
        public static void To<T>(this T value, Action<T> action) => action(value);

        // Kills a running swap (its OnKill still runs) and forgets it
        public static void KillAndClear(this DG.Tweening.Tween tween, bool complete = false) => tween?.Kill(complete);
    }
}

namespace Obmelia.PlayScene
{
    // Outline drawn around a hovered sprite
    public class SpriteOutline : MonoBehaviour
    {
        public bool IsOn;
        public void TurnOn() => IsOn = true;
        public void TurnOff() => IsOn = false;
    }
}
