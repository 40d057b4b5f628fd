/*
 * Lets missions place, register and remove sparkles. Spawn builds one under its spot's sector, and
 * ShiningController registers it and makes it clickable.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract partial class ShiningObjectBase
    {
        /// <summary>
        /// The sector comes from the object's data, not from where it sits in the hierarchy.
        /// </summary>
        public int Sector => Data.SectorID;

        // Found by the player
        public void Receive() => ShiningObjectController.Instance?.Receive(this);

        // Placed by a mission: registered and clickable
        public void ShiningController()
        {
            // The sparkle is registered with its data first, and then switched to available.
            ShiningObjectHandler.AddShiningObject(this, Data);
            ShiningObjectHandler.SetAvailable(this, true);
        }
    }

    public partial class SpotObject
    {
        // A sparkle placed from a record, under the record's spot sector
        public static ShiningObjectBase Spawn(UI.SpotObjectRecord record)
        {
            // A SpotID the spot manager does not know throws from the dictionary indexer.
            var spot = SpotManager.Instance._spots[record.SpotID];
            // The GameObject is named with the key built from spot, sector and object ID.
            var go = new GameObject(record.SpotID.CreateShiningObjectKey(record.Sector, record.SpotObjectID));
            // If the spot has no such sector, the sparkle goes straight under the spot. Passing
            // false keeps the local placement instead of the world position.
            go.transform.SetParent(spot.Sectors.TryGetValue(record.Sector, out var sector) ? sector.transform : spot.transform, false);
            go.AddComponent<SpriteRenderer>();
            var shining = go.AddComponent<ShiningObject>();
            shining.Init(new ShiningObjectData(record.SpotID, record.Sector, record.SpotObjectID));
            return shining;
        }

        public static void Despawn(SpotObject spotObject) => Destroy(spotObject.gameObject);
    }
}
