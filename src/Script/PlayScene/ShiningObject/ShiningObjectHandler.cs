/*
 * Keeps two static maps keyed by the same shining object. One holds its placement data, used here
 * for spot and sector filtering, and the other holds its mutable state: availability, reservation
 * and click callback. AddShiningObject fills both maps in one step, so an object registered
 * through it always has a state entry. Init must run first, because both maps stay null until it
 * assigns them. Queries filter registered objects by spot, sector and IsAlive, and Click runs
 * whatever callback SetClickFunction stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public static class ShiningObjectHandler
    {
        public static Dictionary<IShiningObject, ShiningObjectData> _shiningObjectDatas;
        /// <summary>
        /// Read through the indexer in IsAvailable, so asking about an object with no entry here
        /// throws KeyNotFoundException instead of returning false.
        /// </summary>
        public static Dictionary<IShiningObject, ShiningObjectStateData> _shiningObjectStateDatas;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init()
        {
            _shiningObjectDatas = new();
            _shiningObjectStateDatas = new();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AddShiningObject(IShiningObject shiningObject, ShiningObjectData data)
        {
            // A UniqueID of -1 skips this scan, so such objects may carry data equal to another
            // entry's. For any other ID, an existing entry whose data compares equal with ==
            // rejects the new object.
            if (shiningObject.UniqueID != -1)
            {
                foreach (KeyValuePair<IShiningObject, ShiningObjectData> keyValuePair in _shiningObjectDatas)
                {
                    if (keyValuePair.Value == data)
                    {
                        return false;
                    }
                }
            }

            // TryAdd rejects an object that is already a key and leaves both maps unchanged. The
            // state entry is added only after this succeeds, which keeps the two maps holding the
            // same keys.
            if (_shiningObjectDatas.TryAdd(shiningObject, data) == false)
            {
                return false;
            }
            _shiningObjectStateDatas.Add(shiningObject, new ShiningObjectStateData());

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAvailable(IShiningObject shiningObject)
        {
            // Both conditions must hold: a reserved object reports false even while its Available
            // flag is true, so reserving and making available are set independently.
            return _shiningObjectStateDatas[shiningObject].Available && _shiningObjectStateDatas[shiningObject].Reserve == false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<IShiningObject> OnStockShiningObjects(SpotID spotID)
        {
            // Builds a new list on every call, so later registrations do not change a list already
            // returned. Objects whose IsAlive is false are left out even though they stay
            // registered.
            return _shiningObjectDatas.Keys.Where(shiningObject => shiningObject.IsAlive && _shiningObjectDatas[shiningObject].SpotID == spotID).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<IShiningObject> OnStockShiningObjects(SpotID spotID, int sectorID)
        {
            // Same filter as the spot-only overload with an extra sector match; for example, spot
            // Game with sector 2 returns only alive objects whose data has both.
            return _shiningObjectDatas.Keys.Where(shiningObject => shiningObject.IsAlive && _shiningObjectDatas[shiningObject].SpotID == spotID && _shiningObjectDatas[shiningObject].SectorID == sectorID).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IShiningObject GetShiningObject(ShiningObjectData toFindObjectData)
        {
            // Returns the first registered object whose data equals the argument. It returns null
            // when nothing matches or when that first match is no longer alive; a later alive
            // object with equal data is not considered.
            if (_shiningObjectDatas.Values.Any(data => data == toFindObjectData) == false)
            {
                return null;
            }

            KeyValuePair<IShiningObject, ShiningObjectData> result = _shiningObjectDatas.FirstOrDefault(keyValuePair => keyValuePair.Value == toFindObjectData);
            if (result.Key == null)
            {
                return null;
            }

            if (result.Key.IsAlive == false)
            {
                return null;
            }

            return result.Key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetReserve(IShiningObject shiningObject, bool isReserve)
        {
            if (_shiningObjectStateDatas.TryGetValue(shiningObject, out ShiningObjectStateData data) == false)
            {
                return false;
            }

            // Writing the modified value back under the same key is what stores the change in the
            // map; SetAvailable and SetClickFunction follow the same pattern.
            data.Reserve = isReserve;
            _shiningObjectStateDatas[shiningObject] = data;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetAvailable(IShiningObject shiningObject, bool available)
        {
            if (_shiningObjectStateDatas.TryGetValue(shiningObject, out ShiningObjectStateData data) == false)
            {
                return false;
            }

            data.Available = available;
            _shiningObjectStateDatas[shiningObject] = data;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetClickFunction(IShiningObject shiningObject, Func<bool> clickFunction)
        {
            if (_shiningObjectStateDatas.TryGetValue(shiningObject, out ShiningObjectStateData data) == false)
            {
                return false;
            }

            data.ClickFunction = clickFunction;
            _shiningObjectStateDatas[shiningObject] = data;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Click(IShiningObject shiningObject)
        {
            if (_shiningObjectDatas.TryGetValue(shiningObject, out ShiningObjectData data) == false)
            {
                return false;
            }
            // A false from either lookup means the object was never registered through
            // AddShiningObject; a missing callback below also returns false.
            if (_shiningObjectStateDatas.TryGetValue(shiningObject, out ShiningObjectStateData stateData) == false)
            {
                return false;
            }

            if (stateData.ClickFunction == null)
            {
                return false;
            }

            // The callback's own return value becomes the click result, so the caller cannot tell
            // a callback's false from the early-return cases above.
            bool result = stateData.ClickFunction.Invoke();
            return result;
        }
    }
}
