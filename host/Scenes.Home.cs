/*
 * Builds the home spot under a given parent: an inactive Home with per-time sound tables, a
 * mini-map and five rooms (Asami's room, bathroom, living room, kitchen, player room). Room
 * registers each room in two places under its RoomID: the home's room table and the mini-map.
 * Doors are MovePoints aimed at SpotID.Home with a room's number as sector, so moving between
 * rooms is a sector change inside one spot. Room objects get two-state children whose per-time
 * sprites come from PartSprites and whose hint balloons come from Bubble. PlayerRoom reaches two
 * levels up from the Home to find Canvas for its puzzle game.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;
using Obmelia.PlayScene.Home.AsamiRoom;
using Obmelia.PlayScene.Home.BathRoom;
using Obmelia.PlayScene.Home.Kitchen;
using Obmelia.PlayScene.Home.LivingRoom;
using Obmelia.PlayScene.Home.PlayerRoom;
using Obmelia.PlayScene.MiniGame.AssemblePuzzle;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The home spot: its rooms (each a sector, with a button on the home's mini-map) and the room objects
    // that start the home mini-games (Main/Spots/Home/<Room>/<Object>/<Part>).
    public static partial class Scenes
    {
        static Home Home(Transform parent)
        {
            var home = Add<Home>(parent, "Home");
            // Deactivated before any component is added, so the components below stay unawakened
            // until the home is activated.
            home.gameObject.SetActive(false);
            home._bgms = new SerializedDictionary<TimeID, AudioClip>();
            home._ambiences = new SerializedDictionary<TimeID, AudioClip>();
            home._fadeRenderers = new List<SpriteRenderer>();
            home._miniMap = Add<HomeMiniMap>(home.transform, "MiniMap");
            // The two tables must exist before the first Room call, because Room adds to both of
            // them.
            home._miniMap._miniMapSectors = new SerializedDictionary<RoomID, MiniMapSector>();
            home._rooms = new SerializedDictionary<RoomID, HomeRoom>();

            var asamiRoom = Add<HomeAsamiRoom>(home.transform, "AsamiRoom");
            // Every room gets the same two set points, children named In and Out, keyed by
            // SetPointID.
            asamiRoom._setPoints = SetPoints(asamiRoom.transform);
            asamiRoom._sortableObjects = new List<SortingGroup>();
            asamiRoom._spotObjects = new List<SpotObject>();
            asamiRoom._fadeRenderers = new List<SpriteRenderer>();
            Room(home, RoomID.AsamiRoom, asamiRoom, "Asami's Room");
            // The window swaps its sprite by time of day. It lists five times explicitly, unlike
            // PartSprites, which walks every TimeID value; a time missing from this list has no
            // window sprite.
            var window = Add<TimelyRefresh>(asamiRoom.transform, "Window");
            window._spriteRenderer = window.gameObject.AddComponent<SpriteRenderer>();
            window._timeSprites = new SerializedDictionary<TimeID, Sprite>();
            foreach (var time in new[] { TimeID.Morning, TimeID.Noon, TimeID.Afternoon, TimeID.Evening, TimeID.Night })
                window._timeSprites[time] = new Sprite { name = "Window" + time };
            AsamiRoomObjects(asamiRoom);

            var bathRoom = Add<HomeBathRoom>(home.transform, "BathRoom");
            bathRoom._setPoints = SetPoints(bathRoom.transform);
            bathRoom._spotObjects = new List<SpotObject>();
            bathRoom._shiningObjects = new List<ShiningObjectBase>();
            // The bathroom's fade renderers are its two light layers, DayLight and NightLight; the
            // other rooms start with empty fade lists.
            bathRoom._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(bathRoom.transform, "DayLight"), Add<SpriteRenderer>(bathRoom.transform, "NightLight") };
            // This door is built the way Door builds one: target SpotID.Home, with the living
            // room's number as the sector.
            bathRoom._livingRoomMovePoint = Add<MovePoint>(bathRoom.transform, "Door");
            bathRoom._livingRoomMovePoint._targetSpot = SpotID.Home;
            bathRoom._livingRoomMovePoint._targetSector = (int)RoomID.LivingRoom;
            Room(home, RoomID.BathRoom, bathRoom, "Bathroom");
            BathRoomObjects(bathRoom);

            LivingRoom(home);
            Kitchen(home);
            PlayerRoom(home);
            return home;
        }

        /// <summary>
        /// Creates two new children for each room, so calling it twice on one room would duplicate
        /// In and Out.
        /// </summary>
        static SerializedDictionary<SetPointID, Transform> SetPoints(Transform room) =>
            new() { { SetPointID.In, Go(room, "In").transform }, { SetPointID.Out, Go(room, "Out").transform } };

        // A room of the home, hidden until entered, with its button on the home's mini-map
        static void Room(Home home, RoomID id, HomeRoom room, string label)
        {
            // The label is used twice: as the room's arrow text and as the mini-map sector's name
            // text.
            room._arrowUIText = label;
            room._cameraPoint = Go(room.transform, "Camera").transform;
            room.gameObject.SetActive(false);
            // Room tables are keyed by RoomID, and the same id keys the mini-map sector below,
            // which keeps the two tables aligned.
            home._rooms.Add(id, room);

            // The sector's object is named after the enum value, e.g. RoomID.LivingRoom gives
            // LivingRoom.
            var sector = Add<MiniMapSector>(home._miniMap.transform, id.ToString());
            sector._interactable = true;
            sector._selectImage = Add<Image>(sector.transform, "Select");
            sector._nameText = Label(sector.transform, "Name", label);
            home._miniMap._miniMapSectors.Add(id, sector);
        }

        static void LivingRoom(Home home)
        {
            var room = Add<HomeLivingRoom>(home.transform, "LivingRoom");
            room._setPoints = SetPoints(room.transform);
            room._sortableObjects = new List<SortingGroup>();
            room._spotObjects = new List<SpotObject>();
            room._shiningObjects = new List<ShiningObjectBase>();
            room._fadeSkeletonAnimations = new List<Spine.Unity.SkeletonAnimation>();
            room._fadeRenderers = new List<SpriteRenderer>();
            // The bathroom door and the stairs are Door points into home sectors. The town door
            // gets no target spot or sector here.
            room._bathRoomMovePoint = Door(room.transform, "BathRoomDoor", RoomID.BathRoom);
            room._townMovePoint = Add<MovePoint>(room.transform, "TownDoor");   // the home's way to town: the town map opens
            room._2ndFloorMovePoint = Door(room.transform, "Stairs", RoomID.SecondFloor);
            // The lamp hangs under the stairs point and is set as that point's object in area. It
            // gets only normal sprites; the highlighted set from PartSprites is discarded.
            var lamp = Add<TimelyRefresh>(room._2ndFloorMovePoint.transform, "Lamp");
            (lamp._spriteRenderer, lamp._timeSprites, _) = PartSprites(lamp);
            room._2ndFloorMovePoint._objectInArea = lamp;
            // Only the bathroom door and the stairs go into _movePoints; the town door is not
            // added to this list.
            room._movePoints.AddRange(new[] { room._bathRoomMovePoint, room._2ndFloorMovePoint });
            // The cat object is handed to the Home as its SpecialCharacter, although it lives
            // under the living room.
            home.SpecialCharacter = Go(room.transform, "Cat");
            // Registered after its doors and lamp exist. The objects below are added after
            // registration; they are children of the room, so they are still hidden with it.
            Room(home, RoomID.LivingRoom, room, "Living Room");

            var table = Add<Table>(room.transform, "Table");
            // The table has two states. The normal table only switches between Clean and Dirty
            // children, while the dirty table carries its own per-time sprites and hint balloon.
            table._normalTable = Add<NormalTable>(table.transform, "NormalTable");
            table._normalTable._cleanTable = Go(table._normalTable.transform, "Clean");
            table._normalTable._dirtyTable = Go(table._normalTable.transform, "Dirty");
            table._dirtyTable = Add<DirtyTable>(table.transform, "DirtyTable");
            (table._dirtyTable._spriteRenderer, table._dirtyTable._normalSprites, table._dirtyTable._highlightSprites) = PartSprites(table._dirtyTable);
            table._dirtyTable._bubble = Bubble(table._dirtyTable.transform);

            var tv = Add<TV>(room.transform, "TV");
            tv._normalTV = Add<NormalTV>(tv.transform, "NormalTV");
            tv._normalTV._turnedOnTV = Go(tv._normalTV.transform, "On");
            tv._normalTV._turnedOffTV = Go(tv._normalTV.transform, "Off");
            tv._glitchTV = Add<GlitchTV>(tv.transform, "GlitchTV");
            (tv._glitchTV._spriteRenderer, tv._glitchTV._normalSprites, tv._glitchTV._highlightSprites) = PartSprites(tv._glitchTV);
            tv._glitchTV._bubble = Bubble(tv._glitchTV.transform);

            var floor = Add<LivingRoomDirtyFloor>(room.transform, "LivingRoomDirtyFloor");
            (floor._spriteRenderer, floor._normalSprites, floor._highlightSprites) = PartSprites(floor);
            floor._bubble = Bubble(floor.transform);
            floor.Interactable = true;
            // Only the container objects (table, TV, floor) are listed as spot objects, not their
            // normal or dirty parts.
            room._spotObjects.AddRange(new SpotObject[] { table, tv, floor });
        }

        static void Kitchen(Home home)
        {
            var room = Add<HomeKitchen>(home.transform, "Kitchen");
            room._setPoints = SetPoints(room.transform);
            room._sortableObjects = new List<SortingGroup>();
            room._spotObjects = new List<SpotObject>();
            room._shiningObjects = new List<ShiningObjectBase>();
            room._fadeRenderers = new List<SpriteRenderer>();
            room._livingRoomMovePoint = Door(room.transform, "LivingRoomDoor", RoomID.LivingRoom);
            Room(home, RoomID.Kitchen, room, "Kitchen");

            var pan = Add<Pan>(room.transform, "Pan");
            pan._normalPan = Add<NormalPan>(pan.transform, "NormalPan");
            pan._normalPan._bubble = Bubble(pan._normalPan.transform);
            // The pan starts in its dirty state: the normal part is hidden and DirtyPan stays
            // active.
            pan._normalPan.gameObject.SetActive(false);
            pan._pantyPan = Add<DirtyPan>(pan.transform, "DirtyPan");
            (pan._pantyPan._spriteRenderer, pan._pantyPan._normalSprites, pan._pantyPan._highlightSprites) = PartSprites(pan._pantyPan);
            pan._pantyPan._bubble = Bubble(pan._pantyPan.transform);

            var table = Add<KitchenDirtyTable>(room.transform, "KitchenDirtyTable");
            (table._spriteRenderer, table._normalSprites, table._highlightSprites) = PartSprites(table);
            table._bubble = Bubble(table.transform);
            room._spotObjects.AddRange(new SpotObject[] { pan, table });
        }

        static void PlayerRoom(Home home)
        {
            var room = Add<HomePlayerRoom>(home.transform, "PlayerRoom");
            room._setPoints = SetPoints(room.transform);
            room._sortableObjects = new List<SortingGroup>();
            room._spotObjects = new List<SpotObject>();
            room._fadeRenderers = new List<SpriteRenderer>();
            // The player room's only door leads to the SecondFloor sector, the same target as the
            // living room stairs.
            room._secondFloorHallwayMovePoint = Door(room.transform, "HallwayDoor", RoomID.SecondFloor);
            Room(home, RoomID.PlayerRoom, room, "My Room");

            var bed = Add<PlayerBed>(room.transform, "PlayerBed");
            bed._normalPlayerBed = Add<NormalPlayerBed>(bed.transform, "NormalPlayerBed");
            (bed._normalPlayerBed._spriteRenderer, bed._normalPlayerBed._normalSprites, bed._normalPlayerBed._highlightSprites) = PartSprites(bed._normalPlayerBed);
            // The normal bed, the messy bed and the container are each flagged interactable.
            bed._normalPlayerBed._interactable = true;
            bed._pantyPan = Add<MessyPlayerBed>(bed.transform, "MessyPlayerBed");
            (bed._pantyPan._spriteRenderer, bed._pantyPan._normalSprites, bed._pantyPan._highlightSprites) = PartSprites(bed._pantyPan);
            bed._pantyPan._bubble = Bubble(bed._pantyPan.transform);
            bed._pantyPan._interactable = true;
            bed._interactable = true;

            var puzzle = Add<Puzzle>(room.transform, "Puzzle");
            puzzle._normalPuzzle = Add<NormalPuzzle>(puzzle.transform, "NormalPuzzle");
            // The puzzle starts empty: the normal puzzle is hidden and EmptyPuzzle, with its
            // balloon, is the visible, clickable part.
            puzzle._normalPuzzle.gameObject.SetActive(false);
            puzzle._emptyPuzzle = Add<EmptyPuzzle>(puzzle.transform, "EmptyPuzzle");
            (puzzle._emptyPuzzle._spriteRenderer, puzzle._emptyPuzzle._normalSprites, puzzle._emptyPuzzle._highlightSprites) = PartSprites(puzzle._emptyPuzzle);
            puzzle._emptyPuzzle._bubble = Bubble(puzzle._emptyPuzzle.transform);
            puzzle._emptyPuzzle._interactable = true;
            room._spotObjects.AddRange(new SpotObject[] { bed, puzzle });
            // home.transform.parent is the parent passed to Home, and its parent must hold a child
            // named Canvas, e.g. Main/Spots/Home with Main/Canvas.
            AssemblePuzzle(home.transform.parent.parent.Find("Canvas"));
        }

        // The player room's puzzle game (Main/Canvas/HomeMiniGames/AssemblePuzzle/Content/Slot<N>)
        static void AssemblePuzzle(Transform canvas)
        {
            // The game is registered under MiniGameID.PlayerRoomPuzzle and placed under a
            // HomeMiniGames object on the canvas.
            var game = MgGame<PlayScene.MiniGame.AssemblePuzzle.AssemblePuzzle>(Go(canvas, "HomeMiniGames").transform, "AssemblePuzzle", MiniGameID.PlayerRoomPuzzle);
            game._slots = new Dictionary<SlotImageID, PuzzleSlot>();
            game._slotSprites = new Dictionary<SlotImageID, Sprite>();
            // Four slots are made, each keyed by its SlotImageID both in the slot table and in the
            // sprite table. For example, Slot3 gets an object named Slot3 and a sprite named
            // PuzzleSlot3.
            foreach (var id in new[] { SlotImageID.Slot1, SlotImageID.Slot2, SlotImageID.Slot3, SlotImageID.Slot4 })
            {
                // Slots go under the game's content transform, each with an Image that shows its
                // sprite.
                var slot = Add<PuzzleSlot>(game._contentRectTransform, id.ToString());
                slot._image = slot.gameObject.AddComponent<Image>();
                game._slots.Add(id, slot);
                game._slotSprites.Add(id, new Sprite { name = "Puzzle" + id });
            }
        }

        /// <summary>
        /// The sector is the room id's integer value, so the RoomID numbering must match the
        /// sectors the home spot uses.
        /// </summary>
        static MovePoint Door(Transform room, string name, RoomID target)
        {
            var door = Add<MovePoint>(room, name);
            door._targetSpot = SpotID.Home;
            door._targetSector = (int)target;
            return door;
        }

        #region Room objects

        /// <summary>
        /// Asami's room objects follow the same normal and messy pattern. Only the messy part gets
        /// sprites and a balloon; the normal part is added bare.
        /// </summary>
        static void AsamiRoomObjects(HomeAsamiRoom room)
        {
            var bed = Add<AsamiBed>(room.transform, "AsamiBed");
            bed._normalAsamiBed = Add<NormalAsamiBed>(bed.transform, "NormalAsamiBed");
            bed._messyAsamiBed = Add<MessyAsamiBed>(bed.transform, "MessyAsamiBed");
            (bed._messyAsamiBed._spriteRenderer, bed._messyAsamiBed._normalSprites, bed._messyAsamiBed._highlightSprites) = PartSprites(bed._messyAsamiBed);
            bed._messyAsamiBed._bubble = Bubble(bed._messyAsamiBed.transform);
            bed.Interactable = true;

            var plush = Add<FoxPlush>(room.transform, "FoxPlush");
            plush._normalFoxPlush = Add<NormalFoxPlush>(plush.transform, "NormalFoxPlush");
            plush._messFoxPlush = Add<MessFoxPlush>(plush.transform, "MessFoxPlush");
            (plush._messFoxPlush._spriteRenderer, plush._messFoxPlush._normalSprites, plush._messFoxPlush._highlightSprites) = PartSprites(plush._messFoxPlush);
            plush._messFoxPlush._bubble = Bubble(plush._messFoxPlush.transform);
            plush.Interactable = true;

            var ship = Add<AsamiRoomSpaceShip>(room.transform, "AsamiRoomSpaceShip");
            ship._bubble = Bubble(ship.transform);
            ship.Interactable = true;
            var star = Add<AsamiRoomGalaxyStar>(room.transform, "AsamiRoomGalaxyStar");
            star._bubble = Bubble(star.transform);
            star.Interactable = true;
            var chair = Add<AsamiRoomChair>(room.transform, "AsamiRoomChair");
            // The chair is drawn by its own Animator and renderer rather than by per-time sprites,
            // and it is not flagged interactable here.
            chair._animator = chair.gameObject.AddComponent<Animator>();
            chair._chairRenderer = chair.gameObject.AddComponent<SpriteRenderer>();
            room._spotObjects.AddRange(new SpotObject[] { bed, plush, ship, star, chair });
        }

        static void BathRoomObjects(HomeBathRoom room)
        {
            var washer = Add<Washer>(room.transform, "Washer");
            washer._normalWasher = Add<NormalWasher>(washer.transform, "NormalWasher");
            // The washer starts dirty: the normal part is hidden and the dirty part keeps sprites
            // and a balloon.
            washer._normalWasher.gameObject.SetActive(false);
            washer._dirtyWasher = Add<DirtyWasher>(washer.transform, "DirtyWasher");
            (washer._dirtyWasher._spriteRenderer, washer._dirtyWasher._normalSprites, washer._dirtyWasher._highlightSprites) = PartSprites(washer._dirtyWasher);
            washer._dirtyWasher._bubble = Bubble(washer._dirtyWasher.transform);
            washer.Interactable = true;
            room._spotObjects.Add(washer);

            var basin = Add<Basin>(room.transform, "Basin");
            basin._normalBasin = Add<NormalBasin>(basin.transform, "NormalBasin");
            basin._normalBasin.gameObject.SetActive(false);
            basin._dirtyBasin = Add<DirtyBasin>(basin.transform, "DirtyBasin");
            (basin._dirtyBasin._spriteRenderer, basin._dirtyBasin._normalSprites, basin._dirtyBasin._highlightSprites) = PartSprites(basin._dirtyBasin);
            basin._dirtyBasin._bubble = Bubble(basin._dirtyBasin.transform);
            // The chained assignment flags both the dirty part and the basin container as
            // interactable in one statement.
            basin._dirtyBasin._interactable = basin._interactable = true;
            room._spotObjects.Add(basin);
        }

        // An object part's sprite and its normal and highlighted sprites for every time of day
        static (SpriteRenderer, SerializedDictionary<TimeID, Sprite>, SerializedDictionary<TimeID, Sprite>) PartSprites(Component part)
        {
            // Makes one sprite per TimeID value in each table. For example, a part named DirtyPan
            // at Night gets DirtyPanNight and DirtyPanNightHighlight. The renderer is added to the
            // part itself, and callers take the three results apart by tuple deconstruction.
            var normal = new SerializedDictionary<TimeID, Sprite>();
            var highlight = new SerializedDictionary<TimeID, Sprite>();
            foreach (TimeID time in System.Enum.GetValues(typeof(TimeID)))
            {
                normal[time] = new Sprite { name = part.name + time };
                highlight[time] = new Sprite { name = part.name + time + "Highlight" };
            }
            return (part.gameObject.AddComponent<SpriteRenderer>(), normal, highlight);
        }

        static InteractBubble Bubble(Transform parent)
        {
            // Each balloon is a hidden child named Bubble with an empty Text label, left for its
            // owner to fill and show.
            var bubble = Add<InteractBubble>(parent, "Bubble");
            bubble._text = Label(bubble.transform, "Text", "");
            bubble.gameObject.SetActive(false);
            return bubble;
        }

        #endregion
    }
}
