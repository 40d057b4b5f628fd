/*
 * Fills the hotel spot with its pool sector, the pool's sunbed and tube, the guest room's table,
 * the mini-games and the mini-game menu on the canvas, and the lobby's own fields.
 * BuildHotelPoolRoom finds the Hotel through the SpotManager and calls the helpers in turn. Each
 * object helper makes a parent with a normal child and an alternate child; the alternate child
 * points back at the parent and carries the sprites and the bubble. TimeSprites gives the pool's
 * alternate looks one named sprite per TimeID. LobbyParts runs last and rebuilds the lobby's
 * spot-object list from the SpotObjects found under the lobby at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel;
using Obmelia.PlayScene.Hotel.Kitchen;
using Obmelia.PlayScene.Hotel.Lobby;
using Obmelia.PlayScene.Hotel.Pool;
using Obmelia.PlayScene.Hotel.Room;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Washer = Obmelia.PlayScene.MiniGame.RunDishWasher;
using Table = Obmelia.PlayScene.MiniGame.CleanTable;

namespace Obmelia.Host
{
    // The hotel's pool (Main/Spots/Hotel/Pool, on the rooms' floor) with its sunbed and tube, the guest room's table, the staff
    // room's dish washer, their mini-games (Main/Canvas/MiniGames/RunDishWasher, CleanHotelRoomTable) and the lobby's own parts.
    public static partial class Scenes
    {
        static partial void BuildHotelPoolRoom(PlayParts parts)
        {
            // Throws if the scene has no SpotManager (null reference) or if the Hotel entry is not
            // a Hotel (invalid cast); in either case nothing here is built.
            var hotel = (Hotel)parts.Root.GetComponentInChildren<SpotManager>(true)._spots[SpotID.Hotel];

            // The callback gives the new pool its set points, empty lists for sortable objects,
            // spot objects and guests, and a move point named ElevatorDoor that leads to
            // SectorID.Elevator.
            var pool = HotelSector<HotelPool>(hotel, SectorID.Pool, "Pool", s =>
            {
                s._setPoints = HotelSetPoints(s.transform);
                s._sortableObjects = new List<SortingGroup>();
                s._spotObjects = new List<SpotObject>();
                s._guests = new List<GameObject>();
                s._lobbyMovePoint = HotelMovePoint(s.transform, "ElevatorDoor", SectorID.Elevator);
            });
            var sunBed = PoolSunBed(pool.transform);
            var tube = PoolTube(pool.transform);

            // The dish washer game goes under the canvas's MiniGames child; the table game below
            // repeats the same lookup.
            BuildRunDishWasher(parts.Canvas.Find("MiniGames"));

            // Unlike the pool, the room sector must already exist in hotel._sectors; the cast
            // throws if that entry is another sector type.
            var room = (HotelRoom)hotel._sectors[SectorID.Room];
            room.CurrentSetPoint = (int)SetPointID.HotelLeft; // the player comes in at the table's side
            RoomTable(room.transform);
            // Built with CleanHotelRoomTable as the concrete game type and
            // MiniGameID.HotelRoom_Table as its ID.
            BuildCleanTable<Table.CleanHotelRoomTable>(parts.Canvas.Find("MiniGames"), "CleanHotelRoomTable", MiniGameID.HotelRoom_Table);
            hotel._miniGameMenu = Add<HotelMiniGameMenu>(parts.Canvas, "HotelMiniGameMenu");
            hotel._miniGameMenu._nameText = Label(hotel._miniGameMenu.transform, "Name", "");
            // The menu starts hidden, with an empty name label.
            hotel._miniGameMenu.gameObject.SetActive(false);

            LobbyParts(hotel);
            // Of the objects built here, only the pool, sunbed and tube join the manager list; the
            // room table and the mini-games do not.
            parts.Manager._managers.AddRange(new MonoBehaviour[] { pool, sunBed, tube });
        }

        /// <summary>
        /// Makes one empty Sprite per TimeID value, named by the prefix followed by the member
        /// name; the prefix FlatTube, for example, yields FlatTube plus each TimeID name. The
        /// result has a key for every TimeID value.
        /// </summary>
        static SerializedDictionary<TimeID, Sprite> TimeSprites(string name)
        {
            var sprites = new SerializedDictionary<TimeID, Sprite>();
            // If two TimeID members share a value they map to one key, and the later assignment
            // wins.
            foreach (TimeID time in Enum.GetValues(typeof(TimeID))) sprites[time] = new Sprite { name = $"{name}{time}" };
            return sprites;
        }

        // The sunbed: dirty until mopped (the mop taken in hand from the inventory)
        static SunBed PoolSunBed(Transform pool)
        {
            // The SunBed owns both looks; the normal child gets no renderer or sprites here.
            var sunBed = Add<SunBed>(pool, "SunBed");
            sunBed._normalSunBed = Add<NormalSunBed>(sunBed.transform, "Normal");
            var dirty = sunBed._dirtySunBed = Add<DirtySunBed>(sunBed.transform, "Dirty");
            // The dirty look keeps a reference back to its SunBed and is the interactable part.
            dirty._sunBed = sunBed;
            dirty._interactable = true;
            dirty._spriteRenderer = dirty.gameObject.AddComponent<SpriteRenderer>();
            // Normal and highlight looks are keyed by TimeID, unlike the dish washer and the
            // table, which hold one sprite each.
            dirty._normalSprites = TimeSprites("DirtySunBed");
            dirty._highlightSprites = TimeSprites("DirtySunBedHighlight");
            dirty._bubble = HotelBubble(dirty.transform);
            return sunBed;
        }

        // The pool tube: its flat look starts the pump game
        static TubeDummy PoolTube(Transform pool)
        {
            var tube = Add<TubeDummy>(pool, "Tube");
            tube._workMiniGameID = GameEvent<MiniGameID>.FinishedFillAirIntoTube;
            tube._normalTubeDummy = Add<NormalTubeDummy>(tube.transform, "Normal");
            // Mirrors PoolSunBed: only the messy child is interactable and carries the time-keyed
            // FlatTube sprites and a bubble.
            var messy = tube._messyTubeDummy = Add<MessyTubeDummy>(tube.transform, "Messy");
            messy._tubeDummy = tube;
            messy._interactable = true;
            messy._spriteRenderer = messy.gameObject.AddComponent<SpriteRenderer>();
            messy._normalSprites = TimeSprites("FlatTube");
            messy._highlightSprites = TimeSprites("FlatTubeHighlight");
            messy._bubble = HotelBubble(messy.transform);
            return tube;
        }

        // The hotel kitchen's dish washer (Hotel.Kitchen.DishWasher, HotelKitchen_DishWasher)
        static DishWasher KitchenDishWasher(Transform kitchen)
        {
            var washer = Add<DishWasher>(kitchen, "DishWasher");
            washer._workMiniGameID = MiniGameID.HotelKitchen_DishWasher;
            // Both the washer (through its Interactable property) and its opened child are set
            // interactable; the normal child is left as added.
            washer.Interactable = true;
            washer._normalDishWasher = Add<NormalDishWasher>(washer.transform, "Normal");
            var opened = washer._openedDishWasher = Add<OpenedDishWasher>(washer.transform, "Opened");
            opened._dishWasher = washer;
            opened._interactable = true;
            opened._spriteRenderer = opened.gameObject.AddComponent<SpriteRenderer>();
            // A single normal sprite and a single highlight sprite, not TimeID dictionaries.
            opened._normalSprite = new Sprite { name = "OpenedDishWasher" };
            opened._highlightSprite = new Sprite { name = "OpenedDishWasherHighlight" };
            opened._bubble = HotelBubble(opened.transform);
            return washer;
        }

        // The dish washer's program: click the cover to close it, the washer runs until its timer ends
        static void BuildRunDishWasher(Transform layer)
        {
            // MgGame creates the game under the layer with the HotelKitchen_DishWasher ID, the
            // same ID that KitchenDishWasher gives the washer object; every part below hangs from
            // the game's content rect.
            var game = MgGame<Washer.RunDishWasher>(layer, "RunDishWasher", MiniGameID.HotelKitchen_DishWasher);
            var content = game._contentRectTransform;
            var cover = game._cover = Add<Washer.DishWasherCover>(content, "Cover");
            cover._image = cover.gameObject.AddComponent<Image>();
            cover._normalImage = new Sprite { name = "Cover" };
            cover._highlightImage = new Sprite { name = "CoverHighlight" };
            cover._interactPoint = Go(cover.transform, "InteractPoint");
            // A new UnityEvent gives the cover an event object to subscribe to; no listener is
            // added here.
            cover._onClick = new UnityEvent();
            game._dirtyDish = Go(content, "DirtyDish");
            game._cleanDish = Go(content, "CleanDish");
            game._timer = Go(content, "Timer");
            // The seconds label sits under Remain, which sits under Timer, so deactivating either
            // parent hides the countdown too.
            game._remainTimeParent = Go(game._timer.transform, "Remain");
            game._remainSecondText = Label(game._remainTimeParent.transform, "Seconds", "");
            game._doneTextParent = Go(content, "Done");
            // Only the done text gets fixed content; the seconds label starts empty.
            Label(game._doneTextParent.transform, "Text", "DONE");
        }

        // A guest room's table, empty once the guest has left: a dish in hand is served on it
        static void RoomTable(Transform room)
        {
            var table = Add<HotelRoomTable>(room, "Table");
            table._interactable = true;
            table._normalHotelRoomTable = Add<NormalHotelRoomTable>(table.transform, "Normal");
            // The normal look starts inactive, so the empty look is the one shown at first.
            table._normalHotelRoomTable.gameObject.SetActive(false);
            var empty = table._emptyHotelRoomTable = Add<EmptyHotelRoomTable>(table.transform, "Empty");
            empty._hotelRoomTable = table;
            empty._interactable = true;
            empty._spriteRenderer = empty.gameObject.AddComponent<SpriteRenderer>();
            empty._normalSprite = new Sprite { name = "EmptyTable" };
            empty._highlightSprite = new Sprite { name = "EmptyTableHighlight" };
            empty._bubble = HotelBubble(empty.transform);
        }

        // The lobby (HotelLobby): its move points, sortable and spot objects
        static void LobbyParts(Hotel hotel)
        {
            // If the main entrance sector is not a HotelLobby, the method returns and leaves
            // everything untouched.
            if (hotel._sectors[SectorID.MainEntrance] is not HotelLobby lobby) return;
            lobby.Hotel = hotel;
            var t = lobby.transform;
            lobby._sortableObjects = new List<SortingGroup> { Add<SortingGroup>(t, "Counter") };
            // The list is replaced, not appended to. It holds every SpotObject under the lobby at
            // this moment, inactive ones included, and drops any earlier entry that is not under
            // the lobby.
            lobby._spotObjects = t.GetComponentsInChildren<SpotObject>(true).ToList();
            lobby._fadeRenderers = new List<SpriteRenderer>();
            lobby._guests = new List<GameObject>();
            // the way to town is the street elevator; a closed door leads nowhere
            lobby._townMovePoint = HotelMovePoint(t, "TownDoor", SectorID.None);
            // Both closed doors lead to SectorID.None and are disabled right after creation.
            lobby._townMovePoint.Disable();
            lobby._closedStaffRoomMovePoint = HotelMovePoint(t, "ClosedStaffRoomDoor", SectorID.None);
            lobby._closedStaffRoomMovePoint.Disable();
            // The opened staff room door is not created here: a StaffRoomDoor child must already
            // exist, or Find returns null and GetComponent throws.
            lobby._openedStaffRoomMovePoint = t.Find("StaffRoomDoor").GetComponent<MovePoint>();
            lobby._openedStaffRoomArrowMovePoint = HotelMovePoint(t, "StaffRoomArrow", SectorID.StaffRoom);
            // the staff room's way is closed until HotelLobby.RefreshTimely opens it (mission A004)
            lobby._openedStaffRoomMovePoint.gameObject.SetActive(false);
            lobby._openedStaffRoomArrowMovePoint.gameObject.SetActive(false);
            // BeachWay is a new sprite renderer child of the lobby.
            lobby._beachMoveSpriteRenderer = Add<SpriteRenderer>(t, "BeachWay");
        }
    }
}
