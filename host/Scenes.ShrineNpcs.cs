/*
 * Builds the shrine spot, reusing a Shrine under Spots when one exists. It sets the spot active on
 * its main sector and fills in the main sector, the backyard and four plain area sectors, each
 * inactive and keyed by its SectorID. The NPC holder built elsewhere is moved into the main
 * sector. The shrine is registered on the map only once. Last it adds a house interior with a
 * fishing scene, and a fishing-sector guy that joins the manager list.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.FishingSector;
using Obmelia.PlayScene.Shrine;
using Obmelia.PlayScene.Shrine.Backyard;
using Obmelia.PlayScene.Shrine.MainSector;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The shrine (Main/Spots/Shrine, on the town map): its main sector (with Girl1), backyard and the other areas, the fishing
    // sector's guy on the beach and the house interior holding the fishing scene.
    public static partial class Scenes
    {
        static partial void BuildShrineNpcs(PlayParts parts)
        {
            var root = parts.Root.transform;
            // Without a Spots object, everything shrine-related is placed under the root.
            var spots = root.Find("Spots") ?? root;
            var shrine = spots.Find("Shrine")?.GetComponent<Shrine>() ?? OutdoorSpot<Shrine>(spots, SpotID.Shrine);
            // Unlike other outdoor spots, the shrine is turned on here. Its sectors below stay
            // off.
            shrine.gameObject.SetActive(true);
            // Both current and previous sector start at Main, so no sector change is pending at
            // start.
            shrine.CurrentSector = shrine.PrevSector = SectorID.Main;
            if (shrine.DefaultIndicator == null) shrine.DefaultIndicator = Go(shrine.transform, "Indicator");
            // An existing sector dictionary is kept and added to, not replaced.
            shrine._sectors ??= new();
            // The background object and its firefly parent are made only when no instance exists
            // yet.
            if (InTheBackground.Instance == null) Add<InTheBackground>(root, "InTheBackground")._fireFlyParent = Go(root, "FireFlies").transform;

            var main = Add<ShrineMainSector>(shrine.transform, "MainSector");
            // The main sector has a single set point, In.
            main._setPoints = new() { { SetPointID.In, Go(main.transform, "SetIn").transform } };
            main._sortableObjects = new() { Add<SortingGroup>(main.transform, "Torii") };
            var girl = Add<ShrineMainSectorGirl1>(main.transform, "Girl1");
            girl.gameObject.AddComponent<BoxCollider2D>();
            girl._animator = Add<Animator>(girl.transform, "Body");
            // Girl1 is the main sector's only spot object.
            main._spotObjects = new() { girl };
            main._treasureObjects = new();
            main._fadeRenderers = new() { Add<SpriteRenderer>(main.transform, "Mist1"), Add<SpriteRenderer>(main.transform, "Mist2") };
            main._leaves = Leaves(main.transform);
            main._morningShowNpcs = new() { Go(main.transform, "MorningNpc") };
            main._afternoonShowNpcs = new() { Go(main.transform, "AfternoonNpc") };
            main._eveningShowNpcs = new() { Go(main.transform, "EveningNpc") };
            main._townMovePoint = Add<MovePoint>(main.transform, "TownMovePoint");
            main._backyardMovePoint = SectorMovePoint(main.transform, "BackyardMovePoint", SpotID.Shrine, SectorID.Backyard);
            main._townMoveSpriteRenderer = Add<SpriteRenderer>(main.transform, "TownArrow");

            var yard = Add<ShrineBackyard>(shrine.transform, "Backyard");
            yard._setPoints = new() { { SetPointID.BackyardEntry, Go(yard.transform, "SetEntry").transform } };
            yard._sortableObjects = new() { Add<SortingGroup>(yard.transform, "Tree") };
            yard._spotObjects = new() { Add<SpotObject>(yard.transform, "Well") };
            yard._fadeRenderers = new() { Add<SpriteRenderer>(yard.transform, "Mist") };
            yard._leaves = Leaves(yard.transform);
            yard._lights = new() { Go(yard.transform, "Lantern") };
            yard._mainSectorMovePoint = SectorMovePoint(yard.transform, "MainSectorMovePoint", SpotID.Shrine, SectorID.Main);

            // Both the dictionary key and each sector's own _sectorID are set, so both say Main or
            // Backyard.
            shrine._sectors[SectorID.Main] = main;
            shrine._sectors[SectorID.Backyard] = yard;
            main._sectorID = SectorID.Main;
            yard._sectorID = SectorID.Backyard;
            main.gameObject.SetActive(false);
            yard.gameObject.SetActive(false);
            // Entrance, Stairs, SideA and SideB are plain placeholder sectors with no content,
            // each registered under its id and named after it.
            foreach (var id in new[] { SectorID.Entrance, SectorID.Stairs, SectorID.SideA, SectorID.SideB })
            {
                var area = Add<ShrineAreaSector>(shrine.transform, id.ToString());
                area._sectorID = id;
                area.gameObject.SetActive(false);
                shrine._sectors[id] = area;
            }
            // the main sector's people built with the other NPCs stand in it; the shrine on the town map
            root.Find("Npcs/ShrineMainSector")?.SetParent(main.transform);
            // ContainsKey keeps a second build from replacing the registered shrine or adding
            // another marker.
            var spotManager = parts.Root.GetComponentInChildren<SpotManager>(true);
            var mapManager = parts.Root.GetComponentInChildren<MapUIManager>(true);
            if (spotManager != null && mapManager != null && !spotManager._spots.ContainsKey(SpotID.Shrine))
            {
                spotManager._spots[SpotID.Shrine] = shrine;
                MapMarker(mapManager, mapManager._mapUI.transform, SpotID.Shrine);
            }

            var interior = Add<HouseInteriorManager>(root, "HouseInterior");
            // The fishing scene is stored under its HouseScene key and starts hidden.
            interior._scenes[HouseScene.FishingScene] = Go(interior.transform, "FishingScene");
            interior._scenes[HouseScene.FishingScene].SetActive(false);
            // The guy goes in the existing beach fishing sector when one exists; otherwise a bare
            // FishingSector object is made at the root.
            var fishing = root.GetComponentInChildren<BeachFishingSector>(true)?.transform ?? Go(root, "FishingSector").transform;
            var guy = Add<FishingSectorGuy>(fishing, "Guy");
            guy._bubble = Add<InteractBubble>(guy.transform, "Bubble");
            guy._bubble._button = Add<Button>(guy._bubble.transform, "Button");
            guy._animator = Add<Animator>(guy.transform, "Body");
            // Init runs only after the bubble, its button and the animator are attached.
            guy.Init();

            parts.Manager._managers.Add(guy);
        }

        /// <summary>
        /// Makes one child per TimeID value, named Leaves plus the value, and keys it by that time.
        /// </summary>
        static SerializedDictionary<TimeID, GameObject> Leaves(Transform sector)
        {
            var leaves = new SerializedDictionary<TimeID, GameObject>();
            foreach (TimeID time in System.Enum.GetValues(typeof(TimeID))) leaves[time] = Go(sector, "Leaves" + time);
            return leaves;
        }
    }
}
