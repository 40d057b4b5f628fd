using System;
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Event
{
    // Where the events guide the player: highlighted maps and spots (a highlighted spot of the town lights its
    // red dot on the map), the event's sector, and the event spot, a marker whose click starts the event's action
    public static class HighlightController
    {
        public static readonly HashSet<MapID> Maps = new();
        public static readonly HashSet<SpotID> Spots = new();
        public static readonly HashSet<int> EventSectors = new();
        public static readonly List<Highlight_EventSpot> EventSpots = new();

        public static Highlight_EventSpot EventSpot => EventSpots.LastOrDefault();

        public static void AddHighlight(Highlight_EventSpot highlight) => EventSpots.Add(highlight);
        public static void RemoveHighlight_EventSpot() => EventSpots.Clear();

        public static void AddHighlight_Map(MapID mapID) => Maps.Add(mapID);
        public static void RemoveHighlight_Map(MapID mapID) => Maps.Remove(mapID);
        public static void RemoveHighlight_MapRange(Highlight_Location[] locations) { foreach (var l in locations) Maps.Remove(l.MapID); }

        public static void AddHighlight_EventSector(int sector) => EventSectors.Add(sector);
        public static void RemoveHighlight_EventSector(int sector) => EventSectors.Remove(sector);

        public static void AddHighlight_Spot(SpotID spotID) { if (Spots.Add(spotID)) Mark(spotID); }
        public static void RemoveHighlight_Spot(SpotID spotID) { if (Spots.Remove(spotID)) Mark(spotID); }

        // The map's red dot stays on while a mission or event of the spot itself waits there
        static void Mark(SpotID spotID)
        {
            var spots = SpotManager.Instance;
            if (MapUIManager.Instance == null || spots == null || !spots._spots.TryGetValue(spotID, out var spot)) return;
            MapUIManager.Instance.SetAlarm(spotID, Spots.Contains(spotID) || spot.HasAlarm);
        }

        // The player clicks the event spot: the last event that put it there acts; a story event played from it
        // loads its scenes (GameCache.IsStoryEvent, read by FirstMeetYoshiko.cs:108 and StoryTakaneYoga.cs:145, whose
        // branch holds the play's own ending, StoryTakaneYoga.cs:214)
        public static bool ClickEventSpot()
        {
            var highlight = EventSpot;
            GameCache.Instance.IsStoryEvent = highlight != null;
            highlight?._action?.Invoke();
            return highlight != null;
        }

        // A spot is shown while it is highlighted
        public static bool Show(this SpotID spotID) => Spots.Contains(spotID);

        // The map that holds the spot: the map named like the spot (or its first part: Yoshiko_Inori is on Yoshiko's map);
        // the town's spots are the Shrine's and the Home's maps, any other spot stays on the given map
        public static MapID RemapNew(this MapID map, SpotID spotID)
        {
            var name = spotID.ToString().Split('_')[0];
            if (Enum.TryParse<MapID>(name, out var byName)) return byName;
            return spotID switch
            {
                SpotID.House or SpotID.LivingAreaSpot or SpotID.LivingRoomSpot or SpotID.LivingRoom_Idle => MapID.Home,
                _ => map,
            };
        }
    }
}
