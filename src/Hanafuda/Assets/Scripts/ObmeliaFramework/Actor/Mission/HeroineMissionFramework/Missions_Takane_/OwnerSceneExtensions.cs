using System.Linq;
using System.Reflection;
using Obmelia.PlayScene.Mission;
using UnityEngine;

namespace Obmelia.PlayScene.Manager
{
    public static class OwnerSceneExtensions
    {
        extension(OwnerScene.Bag bag)
        {
            // The goods in the player's hand: the item selected in the inventory (None when nothing is)
            public (ItemID ItemID, int Amount)? Goods
            {
                get
                {
                    var slot = Object.FindObjectOfType<Inventory>(true)?._selectSlot;
                    var itemID = slot != null ? slot.ItemID : ItemID.None;
                    return (itemID, bag.ItemDatas.TryGetValue(itemID, out var item) ? item.Amount : 0);
                }
            }
        }

        extension(OwnerScene.MissionControl control)
        {
            // The finished mission a running one follows (missions name it as a constant PrevMission); null when none waits
            public MissionBase GetPendingMission() => MissionManager.MissionCollection
                .Where(m => MissionManager.IsRunning(m._id))
                .Select(m => m.GetType().GetField("PrevMission", BindingFlags.Public | BindingFlags.Static)?.GetValue(null))
                .OfType<MissionID>()
                .Where(id => id != MissionID.None && MissionManager.Instance.HasFinished(id))
                .Select(id => MissionManager.Instance.GetMission(id) as MissionBase).FirstOrDefault();
        }

        extension(MissionBase mission)
        {
            public MissionID MissionID => mission?._id ?? MissionID.None;
        }

        public static void LogWarning<T>(this T value) => Debug.LogWarning(value);
    }
}
