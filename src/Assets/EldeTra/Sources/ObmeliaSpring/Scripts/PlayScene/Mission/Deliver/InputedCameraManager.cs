/*
 * Maps each Area to a spot and sector, and records the areas a mission holds in Held. The bool
 * Enter refuses an area only when the spot manager knows its spot and CanEnter says no. The async
 * Enter always holds the area and, when asked to move, shortcuts the player there, unless the
 * player is already there or the spot is unknown. Exit only releases the area, and the named
 * methods forward to these three.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The areas the mission camera holds: Enter() opens an area to the mission (false when it can't be entered now),
    // Enter(true) takes the player there, Exit releases it
    public class InputedCameraManager
    {
        public static InputedCameraManager instance => GameSystem.Instance.Camera;

        public enum Area { ObmeliaShrine, Street1, UeharaGarden, LivingRoom }

        /// <summary>
        /// The sector is kept as an int so SectorID and RoomID values share one column;
        /// UeharaGarden uses sector 0.
        /// </summary>
        static readonly Dictionary<Area, (SpotID Spot, int Sector)> Places = new()
        {
            { Area.ObmeliaShrine, (SpotID.Shrine, (int)SectorID.Backyard) },
            { Area.Street1, (SpotID.Office, (int)SectorID.Main) },
            { Area.UeharaGarden, (SpotID.UeharaGarden_Entrance, 0) },
            { Area.LivingRoom, (SpotID.Home, (int)RoomID.LivingRoom) },
        };

        public readonly HashSet<Area> Held = new();

        public static (SpotID Spot, int Sector) Place(Area area) => Places[area];

        public bool Enter(Area area)
        {
            var spots = SpotManager.Instance;
            var (spot, sector) = Places[area];
            // With no spot manager, or with a spot it doesn't know, the area is still held and
            // Enter returns true.
            if (spots != null && spots._spots.ContainsKey(spot) && !spots.CanEnter(spot, sector)) return false;
            Held.Add(area);
            return true;
        }

        public async UniTask Enter(Area area, bool move)
        {
            // The area is held before the early returns, so calling with move false, or with the
            // player already in place, still holds it.
            Held.Add(area);
            var spots = SpotManager.Instance;
            var (spot, sector) = Places[area];
            if (!move || spots == null || (spots.CurrentSpot == spot && spots.CurrentSector == sector)) return;
            // the other game's streets and gardens are no spot of this game: the player stays where it is
            if (spots._spots.ContainsKey(spot)) await spots.Shortcut(spot, sector);
        }

        /// <summary>
        /// Returns false when the area wasn't held.
        /// </summary>
        public bool Exit(Area area) => Held.Remove(area);

        public bool EnterObmeliaShrine() => Enter(Area.ObmeliaShrine);
        public UniTask EnterObmeliaShrine(bool move) => Enter(Area.ObmeliaShrine, move);
        public bool ExitObmeliaShrine() => Exit(Area.ObmeliaShrine);
        public bool EnterStreet1() => Enter(Area.Street1);
        public UniTask EnterStreet1(bool move) => Enter(Area.Street1, move);
        public UniTask EnterUeharaGarden(bool move) => Enter(Area.UeharaGarden, move);
        public bool ExitUeharaGarden1() => Exit(Area.UeharaGarden);
        public bool EnterLivingRoom() => Enter(Area.LivingRoom);
        public bool ExitLivingRoom() => Exit(Area.LivingRoom);
    }
}
