/*
 * Builds the lighthouse spot and wires it into the spot manager and the town map, then adds its
 * first-visit story event and the player card's patrol icon. BuildLightHouse needs the Spots
 * transform, SpotManager and MapUIManager that BuildMap creates, and builds nothing if any one of
 * them is missing. LightHouseOutside and LightHouseBackyard each build a sector that starts
 * inactive; they point at each other through sector move points. The backyard also takes over the
 * farm handler's plots.
 */
using System.Collections.Generic;
using GPM.PlayScene.Event;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.LightHouse;
using Obmelia.PlayScene.LightHouse.Backyard;
using Obmelia.PlayScene.LightHouse.Outside;
using Obmelia.PlayScene.LightHouse.UI;
using UnityEngine;
using UnityEngine.Rendering;

namespace Obmelia.Host
{
    // The lighthouse (Main/Spots/LightHouse): the Outside sector with the swarms to clean and the door they block,
    // the Backyard with the farm's old woman; its marker on the town map.
    public static partial class Scenes
    {
        static partial void BuildLightHouse(PlayParts parts)
        {
            var spots = parts.Root.transform.Find("Spots");
            var spotManager = parts.Root.GetComponentInChildren<SpotManager>(true);
            var mapManager = parts.Root.GetComponentInChildren<MapUIManager>(true);
            // All three come from BuildMap. If any is missing, the whole lighthouse is skipped,
            // including the story event and the patrol icon below.
            if (spots == null || spotManager == null || mapManager == null) return;

            var lightHouse = OutdoorSpot<LightHouse>(spots, SpotID.LightHouse);
            lightHouse._fadeRenderers = new List<SpriteRenderer>();
            // Both start at Outside, so the first sector and the one recorded as previous are the
            // same.
            lightHouse.CurrentSector = lightHouse.PrevSector = SectorID.Outside;
            lightHouse.sprite_off_lighthouse = Add<SpriteRenderer>(lightHouse.transform, "LampOff");
            lightHouse.vfx_light1 = Add<ParticleSystem>(lightHouse.transform, "Light1");
            lightHouse.vfx_light2 = Add<ParticleSystem>(lightHouse.transform, "Light2");
            lightHouse.Axis = Go(lightHouse.transform, "Axis").transform;
            lightHouse.EventStone = Add<SpriteRenderer>(lightHouse.transform, "EventStone").transform;
            var lamp = Add<InfinimapButton>(lightHouse.transform, "Lamp");
            lamp._vfx = Go(lamp.transform, "Vfx");
            Add<PlayerBase>(lightHouse.transform, "Player");

            var outside = LightHouseOutside(lightHouse.transform);
            var backyard = LightHouseBackyard(lightHouse.transform, parts.Root.GetComponentInChildren<FarmHandler>(true));
            // The keys match the sector each move point targets: the outside's BackyardMovePoint
            // leads to Backyard, and the backyard's OutsideMovePoint leads back to Outside.
            lightHouse._sectors = new SerializedDictionary<SectorID, LightHouseSector> { { SectorID.Outside, outside }, { SectorID.Backyard, backyard } };
            // Uses the indexer, so this adds the LightHouse entry or replaces an existing one.
            spotManager._spots[SpotID.LightHouse] = lightHouse;
            // The cast holds because MapMarker creates a LightHouseMapSpot when given
            // SpotID.LightHouse. It also stores the marker in the manager's _spotMarkers.
            var marker = (LightHouseMapSpot)MapMarker(mapManager, mapManager._mapUI.transform, SpotID.LightHouse);
            marker._crobBubble = Add<InteractBubble>(marker.transform, "CrobBubble");
            marker._crobBubble.gameObject.SetActive(false);

            // the lamp lit on the first visit (the player's card gets its patrol icon)
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            // Without an EventManager there is no event, and the block below is skipped.
            var enter = events != null ? StoryEvent<FirstLightHouseEnter>(events.EventParent, EventID.FIRST_LIGHTHOUSE_ENTER) : null;
            if (enter != null)
            {
                enter._eventLighthouseBG = Hidden(enter.transform, "LighthouseBG");
                enter._eventLighthouse = Hidden(enter.transform, "Lighthouse");
                // Only the background is listed for timely refresh, not the lighthouse image.
                enter._timelyRefreshes = new[] { enter._eventLighthouseBG };
            }
            var card = parts.Root.GetComponentInChildren<PlayerUI>(true);
            // The icon is added only when a PlayerUI exists under the root, inactive ones
            // included.
            if (card != null) card.PatrolIcon = Add<UnityEngine.UI.Image>(card.transform, "PatrolIcon");
        }

        static LightHouseOutside LightHouseOutside(Transform spot)
        {
            var outside = Add<LightHouseOutside>(spot, "Outside");
            outside.gameObject.SetActive(false);
            // Set points for arriving from town and from the backyard.
            outside._setPoints = OutdoorSetPoints(outside.transform, SetPointID.ToTownEntry, SetPointID.BackyardEntry);
            outside._SectorCenterPoint = Go(outside.transform, "Center").transform;
            outside._sortableObjects = new List<SortingGroup> { Add<SortingGroup>(outside.transform, "Boat") };
            outside._spotObjects = new List<SpotObject>();
            outside._shiningObjects = new List<ShiningObjectBase>();
            outside._treasureObjects = new List<TreasureObject>();
            // Five treasures, Treasure0 to Treasure4, each with a sprite renderer and a Bubble
            // child, listed in creation order.
            for (int i = 0; i < 5; i++)
            {
                var treasure = Add<TreasureObject>(outside.transform, $"Treasure{i}");
                treasure.gameObject.AddComponent<SpriteRenderer>();
                treasure._bubble = Go(treasure.transform, "Bubble");
                outside._treasureObjects.Add(treasure);
            }
            outside._fadeRenderers = new List<SpriteRenderer>();
            foreach (var name in new[] { "Glow1", "Glow2", "Sea", "Sky", "Rocks", "Beam" })
                outside._fadeRenderers.Add(Add<SpriteRenderer>(outside.transform, name));
            outside._townMovePoint = Add<MovePoint>(outside.transform, "TownMovePoint");
            outside._backyardMovePoint = SectorMovePoint(outside.transform, "BackyardMovePoint", SpotID.LightHouse, SectorID.Backyard);

            var cleaning = outside._cleaning = Add<LightHouseCleaning>(outside.transform, "Cleaning");
            cleaning._sprayAudioClip = new AudioClip { name = "Spray" };
            // The swarms are named Swarm1 to Swarm5 while their array index runs from 0 to 4. Each
            // gets a Bubble child and an outline component.
            cleaning._swarms = new LightHouseSwarm[5];
            for (int i = 0; i < cleaning._swarms.Length; i++)
            {
                var swarm = cleaning._swarms[i] = Add<LightHouseSwarm>(cleaning.transform, $"Swarm{i + 1}");
                swarm._bubble = Go(swarm.transform, "Bubble");
                swarm._spriteOutline = swarm.gameObject.AddComponent<SpriteOutline>();
            }
            var door = Add<LightHouseDoor>(outside.transform, "Door");
            door.gameObject.SetActive(false);
            // The door starts inactive and is the only object in the cleaning's clean-complete
            // list.
            cleaning._cleanCompleteShowObjects = new[] { door.gameObject };
            return outside;
        }

        static LightHouseBackyard LightHouseBackyard(Transform spot, FarmHandler farm)
        {
            var backyard = Add<LightHouseBackyard>(spot, "Backyard");
            backyard.gameObject.SetActive(false);
            backyard._farmHandler = farm;
            // the plots stand in the backyard: shown and clickable only there
            if (farm != null) foreach (var plot in farm._farms.Values) plot.transform.SetParent(backyard.transform, false);
            backyard._outsideMovePoint = SectorMovePoint(backyard.transform, "OutsideMovePoint", SpotID.LightHouse, SectorID.Outside);
            var woman = Add<FarmOldWoman>(backyard.transform, "FarmOldWoman");
            // The woman's _id is 1 and she starts interactable.
            woman._id = 1;
            woman._interactable = true;
            return backyard;
        }
    }
}
