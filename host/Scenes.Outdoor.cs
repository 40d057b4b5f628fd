/*
 * Builds the convenience store and the beach spots under Spots, registers them with the spot
 * manager and places a town-map marker for each. Each spot is made hidden, and so is each of its
 * sectors, with set points, sort groups, fade renderers and move points between sectors. The
 * beach's cleaning and old man are resolved later by a SceneLinks callback, so they can come from
 * the NPC builder or fall back to plain ones.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach;
using Obmelia.PlayScene.Beach.FishingSector;
using Obmelia.PlayScene.Beach.MainSector;
using Obmelia.PlayScene.ConvenienceStore;
using Obmelia.PlayScene.ConvenienceStore.MainSector;
using UnityEngine;
using UnityEngine.Rendering;

namespace Obmelia.Host
{
    // The spots outside the home (Main/Spots/<SpotID>, sectors as children named after the sector),
    // each with its marker on the town map.
    public static partial class Scenes
    {
        static partial void BuildOutdoorSpots(PlayParts parts)
        {
            var spots = parts.Root.transform.Find("Spots");
            var spotManager = parts.Root.GetComponentInChildren<SpotManager>(true);
            var mapManager = parts.Root.GetComponentInChildren<MapUIManager>(true);
            // Nothing is built unless Spots, a SpotManager and a MapUIManager all exist.
            if (spots == null || spotManager == null || mapManager == null) return;

            spotManager._spots[SpotID.ConvenienceStore] = ConvenienceStore(spots);
            spotManager._spots[SpotID.Beach] = Beach(parts, spots);
            // The markers are placed beach first, then store, which is the reverse of the order in
            // which the spots were registered.
            foreach (var spotID in new[] { SpotID.Beach, SpotID.ConvenienceStore })
                MapMarker(mapManager, mapManager._mapUI.transform, spotID);
        }

        // The beach: its main sector and, along the shore, the fishing sector (the beach finds the sector the player
        // stands in by its camera target's x, one unit per sector)
        static Beach Beach(PlayParts parts, Transform spots)
        {
            var beach = OutdoorSpot<Beach>(spots, SpotID.Beach);
            beach._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(beach.transform, "Sea") };
            beach._beachPanel = Add<BeachPanel>(parts.Canvas, "BeachPanel");
            beach._beachPanel._canvasGroup = beach._beachPanel.gameObject.AddComponent<CanvasGroup>();
            beach._beachPanel.gameObject.SetActive(false);
            var cover = Add<VisualManager>(parts.Canvas, "BeachCover");
            cover._cover = cover.gameObject.AddComponent<CanvasGroup>();
            var player = Go(beach.transform, "Player").transform;
            // The player's x is the main sector's number, matching the one-unit-per-sector rule
            // the beach uses to find the current sector.
            player.position = new Vector3((int)SectorID.Main, 0f, 0f);
            var camera = parts.Root.GetComponentInChildren<ProCamera2D>(true);
            // With no ProCamera2D in the scene, the player object still exists but nothing follows
            // it.
            if (camera != null) camera.AddCameraTarget(player, 0f, 0f);

            var main = Add<BeachMainSector>(beach.transform, "MainSector");
            // Sectors start inactive, in the same way OutdoorSpot hides the spot itself.
            main.gameObject.SetActive(false);
            main._setPoints = OutdoorSetPoints(main.transform, SetPointID.In, SetPointID.Out);
            main._bikiniGirls = new SerializedDictionary<int, BikiniGirl>();
            // Keys 0 to 3, each girl built with her own per-time sprites.
            for (int i = 0; i < 4; i++) main._bikiniGirls[i] = BikiniGirl(main.transform, i);
            main._sortableObjects = new List<SortingGroup>();
            main._spotObjects = new List<SpotObject>();
            // The "00" format pads the number, giving Mission01 through Mission21.
            for (int i = 0; i < 21; i++) main._spotObjects.Add(Add<SpotObject>(main.transform, $"Mission{i + 1:00}"));
            main._treasureObjects = new List<TreasureObject>();
            main._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(main.transform, "Waves") };
            main._animators = new List<Animator>();
            main._townMovePoint = Add<MovePoint>(main.transform, "TownMovePoint");
            // This arrow targets SideA, the key the fishing sector is given below; the fishing
            // sector's arrow points back to Main.
            main._fishingMovePoint = SectorMovePoint(main.transform, "FishingMovePoint", SpotID.Beach, SectorID.SideA);

            var fishing = Add<BeachFishingSector>(beach.transform, "FishingSector");
            fishing.gameObject.SetActive(false);
            fishing._setPoints = OutdoorSetPoints(fishing.transform, SetPointID.In, SetPointID.Out);
            fishing._sortableObjects = new List<SortingGroup> { Add<SortingGroup>(fishing.transform, "Pier") };
            fishing._spotObjects = new List<SpotObject>();
            fishing._treasureObjects = new List<TreasureObject>();
            fishing._fadeRenderers = new List<SpriteRenderer>();
            fishing._animators = new List<Animator>();
            fishing._mainSectorMovePoint = SectorMovePoint(fishing.transform, "MainSectorMovePoint", SpotID.Beach, SectorID.Main);
            // These are static fields, so a later build overwrites them with that build's objects.
            Effects.spaceTree = Go(fishing.transform, "SpaceTree");
            Effects.fruitedSpaceTree = Go(fishing.transform, "FruitedSpaceTree");
            Effects.selectEffect = Go(fishing.transform, "SelectEffect");

            // These keys must match the sector numbers the move points carry: Main for the main
            // sector, SideA for fishing.
            beach._sectors = new SerializedDictionary<SectorID, BeachSector> { { SectorID.Main, main }, { SectorID.SideA, fishing } };
            // the cleaning and the old man are put in the main sector by the people's builder (else plain ones stand there)
            parts.Root.AddComponent<SceneLinks>()._link += () =>
            {
                main._cleaning = main.GetComponentInChildren<BeachCleaning>(true);
                if (main._cleaning == null)
                {
                    // The fallback cleaning gets empty level and show-object arrays, so it has no
                    // trash levels to step through.
                    main._cleaning = Add<BeachCleaning>(main.transform, "Cleaning");
                    main._cleaning._eachLevelTrashes = new Obmelia.PlayScene.Common.BeachLevelTrash[0];
                    main._cleaning._cleanCompleteShowObjects = new GameObject[0];
                }
                main._beachOldMan = main.GetComponentInChildren<Obmelia.PlayScene.Beach.MainSector.OldMan.BeachOldMan>(true);
                if (main._beachOldMan == null)
                {
                    main._beachOldMan = Add<Obmelia.PlayScene.Beach.MainSector.OldMan.BeachOldMan>(main.transform, "OldMan");
                    main._beachOldMan._bubble = Go(main._beachOldMan.transform, "Bubble");
                    // Only the fallback old man is wired here, to whichever cleaning the sector
                    // ended up with, found or made.
                    main._beachOldMan._beachCleaning = main._cleaning;
                }
            };
            return beach;
        }

        /// <summary>
        /// For id 2, each TimeID value gets a normal sprite named BikiniGirl2 plus the value, and a
        /// lit one with Lit appended.
        /// </summary>
        static BikiniGirl BikiniGirl(Transform sector, int id)
        {
            var girl = Add<BikiniGirl>(sector, $"BikiniGirl{id}");
            girl._spriteRenderer = girl.gameObject.AddComponent<SpriteRenderer>();
            girl._normalSprites = new SerializedDictionary<TimeID, Sprite>();
            girl._highlightSprites = new SerializedDictionary<TimeID, Sprite>();
            foreach (TimeID time in System.Enum.GetValues(typeof(TimeID)))
            {
                girl._normalSprites[time] = new Sprite { name = $"BikiniGirl{id}{time}" };
                girl._highlightSprites[time] = new Sprite { name = $"BikiniGirl{id}{time}Lit" };
            }
            return girl;
        }

        // An arrow to another sector of a spot
        static MovePoint SectorMovePoint(Transform parent, string name, SpotID spotID, SectorID sectorID)
        {
            var point = Add<MovePoint>(parent, name);
            point._targetSpot = spotID;
            // The sector is stored as its integer value, the same number the beach uses for the
            // player's x.
            point._targetSector = (int)sectorID;
            point._spriteRenderer = point.gameObject.AddComponent<SpriteRenderer>();
            return point;
        }

        static ConvenienceStore ConvenienceStore(Transform spots)
        {
            var store = OutdoorSpot<ConvenienceStore>(spots, SpotID.ConvenienceStore);
            store._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(store.transform, "Shelves") };

            var main = Add<ConvenienceStoreMainSector>(store.transform, "MainSector");
            main.gameObject.SetActive(false);
            main._setPoints = OutdoorSetPoints(main.transform, SetPointID.In, SetPointID.Out);
            main._sortableObjects = new List<SortingGroup> { Add<SortingGroup>(main.transform, "Counter") };
            main._spotObjects = new List<SpotObject>();
            main._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(main.transform, "Light") };
            main._townMovePoint = Add<MovePoint>(main.transform, "TownMovePoint");
            // MapUIManager.Instance is read at click time, not at build time.
            main._townMovePoint.OnPointerClickEvent.AddListener(() => MapUIManager.Instance.ShowMapUI()); // the way to town opens the town map
            main._townMoveSpriteRenderer = Add<SpriteRenderer>(main._townMovePoint.transform, "Arrow");
            // The store has a single sector, keyed Main.
            store._sectors = new SerializedDictionary<SectorID, ConvenienceStoreSector> { { SectorID.Main, main } };
            return store;
        }

        /// <summary>
        /// Makes one child per id, named after the id. A repeated id replaces the earlier entry but
        /// still leaves its child behind. No ids gives an empty dictionary.
        /// </summary>
        static SerializedDictionary<SetPointID, Transform> OutdoorSetPoints(Transform sector, params SetPointID[] ids)
        {
            var points = new SerializedDictionary<SetPointID, Transform>();
            foreach (var id in ids) points[id] = Go(sector, id.ToString()).transform;
            return points;
        }

        // Links made once every area has built its objects (the scene's references across areas)
        class SceneLinks : MonoBehaviour
        {
            /// <summary>
            /// Filled by the builders before Awake fires.
            /// </summary>
            public System.Action _link;
            /// <summary>
            /// Runs the collected links once. With no subscribers, the null check makes it do
            /// nothing.
            /// </summary>
            public void Awake() => _link?.Invoke();
        }

        // A spot object, hidden until entered
        static T OutdoorSpot<T>(Transform spots, SpotID spotID) where T : Spot
        {
            // The spot object is named after its SpotID, for example Spots/Beach, and is inactive
            // with empty music and ambience tables.
            var spot = Add<T>(spots, spotID.ToString());
            spot.gameObject.SetActive(false);
            spot._spotID = spotID;
            spot._bgms = new SerializedDictionary<TimeID, AudioClip>();
            spot._ambiences = new SerializedDictionary<TimeID, AudioClip>();
            return spot;
        }
    }
}
