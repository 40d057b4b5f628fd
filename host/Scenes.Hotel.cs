/*
 * Builds the hotel spot under the root's Spots object. BuildHotel creates the inactive Hotel,
 * registers each sector through HotelSector, and attaches its move points, lobby objects and room
 * objects. It then builds the elevator floor menu on the canvas, registers the hotel with the spot
 * manager and adds its map marker. Every sector must be in hotel._sectors before ElevatorSelectUI
 * runs, because each floor item takes its name from that dictionary. The collected components are
 * finally handed to the play scene's manager list, and the suitcase mini-game is built last on its
 * own canvas layer.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel;
using Obmelia.PlayScene.Hotel.BossRoom;
using Obmelia.PlayScene.Hotel.Lobby;
using Obmelia.PlayScene.MiniGame.CleanCarrier;
using Obmelia.PlayScene.Hotel.Room;
using Obmelia.PlayScene.Hotel.StaffRoom;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // The hotel spot (Main/Spots/Hotel): its lobby, the elevator with its floor choice (Main/Canvas/HotelElevator),
    // the floors and their objects that start the hotel mini-games; and its marker on the town map.
    public static partial class Scenes
    {
        /// <summary>
        /// Expects parts.Root to hold a Spots child, a SpotManager and a MapUIManager. The two
        /// managers are searched including inactive objects.
        /// </summary>
        static partial void BuildHotel(PlayParts parts)
        {
            var spots = parts.Root.transform.Find("Spots");
            var hotel = Add<Hotel>(spots, "Hotel");
            // The hotel starts inactive, and each sector below is also switched off on its own, so
            // activating the hotel alone leaves every sector hidden.
            hotel.gameObject.SetActive(false);
            // These collections start empty. HotelSector fills _sectors, and the kitchen and
            // warehouse builder later finds this hotel again and registers more sectors into it.
            hotel._bgms = new SerializedDictionary<TimeID, AudioClip>();
            hotel._ambiences = new SerializedDictionary<TimeID, AudioClip>();
            hotel._fadeRenderers = new List<SpriteRenderer>();
            hotel._sectors = new SerializedDictionary<SectorID, HotelSector>();

            // The lobby is registered under SectorID.MainEntrance. The elevator menu and the staff
            // room's LobbyDoor both refer to it by that ID.
            var lobby = HotelSector<HotelLobby>(hotel, SectorID.MainEntrance, "Lobby", s => s._setPoints = HotelSetPoints(s.transform));
            // The lobby's two doors are only created as children. Their returned MovePoints are
            // not stored on the lobby, unlike the room's elevator door.
            HotelMovePoint(lobby.transform, "ElevatorDoor", SectorID.Elevator);
            HotelMovePoint(lobby.transform, "StaffRoomDoor", SectorID.StaffRoom);
            // Carrier, garden and street elevator are kept in locals so they can be handed to the
            // manager list at the end.
            var carrier = LobbyCarrier(lobby.transform);
            var garden = LobbyFlowerGarden(lobby.transform);
            var streetElevator = LobbyStreetElevator(lobby.transform, hotel);
            // The elevator sector gets only set points; its floor choice is the canvas UI built
            // further down.
            HotelSector<HotelElevator>(hotel, SectorID.Elevator, "Elevator", s => s._setPoints = HotelSetPoints(s.transform));
            var room = HotelSector<HotelRoom>(hotel, SectorID.Room, "Room", s =>
            {
                s._setPoints = HotelSetPoints(s.transform);
                s._sortableObjects = new List<SortingGroup>();
                s._spotObjects = new List<SpotObject>();
                s._elevatorMovePoint = HotelMovePoint(s.transform, "ElevatorDoor", SectorID.Elevator);
            });
            // The bed is created after the sector lambda, as a child of the room, and is not put
            // into the room's _spotObjects list.
            HotelRoomBed(room.transform);
            var staffRoom = HotelSector<HotelStaffRoom>(hotel, SectorID.StaffRoom, "StaffRoom", s =>
            {
                s._setPoints = HotelSetPoints(s.transform);
                s._sortableObjects = new List<SortingGroup>();
                s._fadeRenderers = new List<SpriteRenderer>();
                s._lobbyMovePoint = HotelMovePoint(s.transform, "LobbyDoor", SectorID.MainEntrance);
                // The kitchen and warehouse builder later appends the coffee machine to this list,
                // so it is created here as a List that can still grow.
                s._spotObjects = new List<SpotObject> { StaffRoomTable(s.transform), WaterPurifier(s.transform) };
            });

            // The boss room is not kept in a local, so it is not handed to the manager list. Its
            // Desk is its only sortable group and its Light its only fade renderer.
            HotelSector<HotelBossRoom>(hotel, SectorID.BossRoom, "BossRoom", s =>
            {
                s._setPoints = HotelSetPoints(s.transform);
                s._sortableObjects = new List<SortingGroup> { Add<SortingGroup>(s.transform, "Desk") };
                s._spotObjects = new List<SpotObject>();
                s._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(s.transform, "Light") };
                s._elevatorMovePoint = HotelMovePoint(s.transform, "ElevatorDoor", SectorID.Elevator);
            });

            // This runs only after every sector is registered, because each floor item reads its
            // name from hotel._sectors. Floors appear in argument order: MainEntrance, Room,
            // BossRoom. The Elevator and StaffRoom sectors get no entry.
            hotel._hotelElevatorSelectUI = ElevatorSelectUI(parts.Canvas, hotel, SectorID.MainEntrance, SectorID.Room, SectorID.BossRoom);

            // Passing true includes inactive objects in the search, so the manager is found even
            // while its object is switched off.
            var spotManager = parts.Root.GetComponentInChildren<SpotManager>(true);
            spotManager._spots.Add(SpotID.Hotel, hotel);
            var mapUIManager = parts.Root.GetComponentInChildren<MapUIManager>(true);
            // The cast requires MapMarker to have produced a HotelMapSpot for SpotID.Hotel; any
            // other type raises InvalidCastException here.
            var marker = (HotelMapSpot)MapMarker(mapUIManager, mapUIManager._mapUI.transform, SpotID.Hotel);
            marker._hotelWorkBubble = Add<InteractBubble>(marker.transform, "WorkBubble");   // hotel work can be set
            marker._hotelWorkBubble._text = Label(marker._hotelWorkBubble.transform, "Text", "Work");
            // The work bubble starts hidden, with its label set to Work.
            marker._hotelWorkBubble.gameObject.SetActive(false);

            // the hotel and its sectors subscribe and localize with the play scene's managers
            parts.Manager._managers.Add(hotel);
            // Only these sectors and lobby objects join the list; the lobby, elevator and boss
            // room sectors themselves are not added.
            parts.Manager._managers.Add(room);
            parts.Manager._managers.Add(staffRoom);
            parts.Manager._managers.Add(carrier);
            parts.Manager._managers.Add(garden);
            parts.Manager._managers.Add(streetElevator);
            // The suitcase game is built last, on its own HotelMiniGames layer of the canvas,
            // apart from the hotel objects above.
            BuildCleanCarrier(parts.Canvas);
        }

        /// <summary>
        /// Creates a sector of type T under the hotel and switches it off. The caller then fills
        /// its fields through setUp, after which the sector is registered in hotel._sectors under
        /// id and returned. Because setUp runs before registration, a sector lambda cannot find its
        /// own sector in _sectors. Each id is meant to be registered once, since ElevatorFloor
        /// later resolves names by it.
        /// </summary>
        static T HotelSector<T>(Hotel hotel, SectorID id, string name, System.Action<T> setUp) where T : HotelSector
        {
            var sector = Add<T>(hotel.transform, name);
            sector.gameObject.SetActive(false);
            setUp(sector);
            hotel._sectors.Add(id, sector);
            return sector;
        }

        /// <summary>
        /// Every sector gets the same three child anchors; the HotelLeft key points at a child
        /// named Left.
        /// </summary>
        static SerializedDictionary<SetPointID, Transform> HotelSetPoints(Transform sector) =>
            new() { { SetPointID.In, Go(sector, "In").transform }, { SetPointID.Out, Go(sector, "Out").transform }, { SetPointID.HotelLeft, Go(sector, "Left").transform } };

        /// <summary>
        /// Builds a door that always targets the hotel spot, storing the sector enum as its int
        /// value in _targetSector. The point is returned so a sector such as the room can keep it
        /// in a field.
        /// </summary>
        static MovePoint HotelMovePoint(Transform sector, string name, SectorID target)
        {
            var point = Add<MovePoint>(sector, name);
            point._targetSpot = SpotID.Hotel;
            point._targetSector = (int)target;
            point._spriteRenderer = point.gameObject.AddComponent<SpriteRenderer>();
            return point;
        }

        // A room object with its normal and dirty looks; the dirty one starts the mini-game
        static void HotelRoomBed(Transform room)
        {
            var bed = Add<HotelRoomBed>(room, "Bed");
            // Interactable is set on the bed itself, while the normal and dirty looks are separate
            // children.
            bed.Interactable = true;
            bed._normalHotelRoomBed = Add<NormalHotelRoomBed>(bed.transform, "Normal");
            bed._dirtyHotelRoomBed = Add<DirtyHotelRoomBed>(bed.transform, "Dirty");
            bed._dirtyHotelRoomBed._spriteRenderer = bed._dirtyHotelRoomBed.gameObject.AddComponent<SpriteRenderer>();
            // The sprites carry only names here. The dirty renderer starts on the normal sprite,
            // and the highlight sprite is held in _highlightSprite.
            bed._dirtyHotelRoomBed._normalSprite = new Sprite { name = "DirtyBed" };
            bed._dirtyHotelRoomBed._highlightSprite = new Sprite { name = "DirtyBedHighlight" };
            bed._dirtyHotelRoomBed._spriteRenderer.sprite = bed._dirtyHotelRoomBed._normalSprite;
        }

        // The lobby's luggage carrier: its messy look starts the suitcase game
        static Carrier LobbyCarrier(Transform lobby)
        {
            var carrier = Add<Carrier>(lobby, "Carrier");
            // The carrier's work ID is the same FinishedFixBroom value that BuildCleanCarrier
            // gives the suitcase game's _point.
            carrier._workMiniGameID = GameEvent<MiniGameID>.FinishedFixBroom;
            carrier._normalCarrier = Add<NormalCarrier>(carrier.transform, "Normal");
            var messy = carrier._messyCarrier = Add<MessyCarrier>(carrier.transform, "Messy");
            // The messy look keeps a back-reference to its carrier, is flagged interactable and
            // gets its own hidden bubble. The normal look gets no further setup.
            messy._carrier = carrier;
            messy._interactable = true;
            messy._spriteRenderer = messy.gameObject.AddComponent<SpriteRenderer>();
            messy._bubble = HotelBubble(messy.transform);
            return carrier;
        }

        // The lobby's flower bed: its withered look starts the bug game
        static FlowerGarden LobbyFlowerGarden(Transform lobby)
        {
            var garden = Add<FlowerGarden>(lobby, "FlowerGarden");
            // Same layout as the carrier: the garden holds FinishedBugControl, and only the
            // withered look is interactable and has a bubble.
            garden._workMiniGameID = GameEvent<MiniGameID>.FinishedBugControl;
            garden._normalFlowerGarden = Add<NormalFlowerGarden>(garden.transform, "Normal");
            var withered = garden._witheredFlowerGarden = Add<WitheredFlowerGarden>(garden.transform, "Withered");
            withered._flowerGarden = garden;
            withered._interactable = true;
            withered._spriteRenderer = withered.gameObject.AddComponent<SpriteRenderer>();
            withered._bubble = HotelBubble(withered.transform);
            return garden;
        }

        // The lobby's elevator down to the street (broken, it plays its repair game FixElevator)
        static Elevator LobbyStreetElevator(Transform lobby, Hotel hotel)
        {
            var elevator = Add<Elevator>(lobby, "StreetElevator");
            // Here the normal look is the interactable one and holds the hotel. The broken look
            // only gets a back-reference, a renderer and a bubble.
            elevator._workMiniGameID = GameEvent<MiniGameID>.FinishedElevatorAdjustment;
            var normal = elevator._normalElevator = Add<NormalElevator>(elevator.transform, "Normal");
            normal._spriteRenderer = normal.gameObject.AddComponent<SpriteRenderer>();
            normal._hotel = hotel;
            normal.Interactable = true;
            var broken = elevator._brokenElevator = Add<BrokenElevator>(elevator.transform, "Broken");
            broken._elevator = elevator;
            broken._spriteRenderer = broken.gameObject.AddComponent<SpriteRenderer>();
            broken._bubble = HotelBubble(broken.transform);
            return elevator;
        }

        /// <summary>
        /// Shared bubble for hotel objects: a Button on the bubble's own object, an empty Text
        /// label, and hidden on creation. Callers such as KitchenPan call Show when the bubble must
        /// be visible from the start.
        /// </summary>
        static InteractBubble HotelBubble(Transform parent)
        {
            var bubble = Add<InteractBubble>(parent, "Bubble");
            bubble._button = bubble.gameObject.AddComponent<Button>();
            bubble._text = Label(bubble.transform, "Text", "");
            bubble.gameObject.SetActive(false);
            return bubble;
        }

        // The suitcase game (Main/Canvas/HotelMiniGames/CleanCarrier/Content): drag each suitcase onto a free slot
        static void BuildCleanCarrier(Transform canvas)
        {
            // The game sits on a HotelMiniGames layer created here, separate from the MiniGames
            // layer that the kitchen builder looks up.
            var layer = Go(canvas, "HotelMiniGames").transform;
            var game = Add<CleanCarrier>(layer, "CleanCarrier");
            game._point = GameEvent<MiniGameID>.FinishedFixBroom;
            // Content's RectTransform is fetched with GetComponent, so the object Go returns must
            // carry one. The guide, time limit, suitcases and slots are all parented to it.
            game._contentRectTransform = Go(game.transform, "Content").GetComponent<RectTransform>();
            game._guideText = Label(game._contentRectTransform, "Guide", "");
            game._failLogics = MgTimeLimit(game._contentRectTransform);
            game._graphicRaycaster = game.gameObject.AddComponent<GraphicRaycaster>();
            game._suitCases = new Dictionary<SuitcaseID, Suitcase>();
            game._suitcaseSlots = new List<SuitcaseSlot>();
            // Each pass creates one suitcase and one slot, so there are as many slots as
            // suitcases, three in all. Slot names come from the list count before the Add: the Red
            // pass makes Slot0, Blue makes Slot1 and Green makes Slot2.
            foreach (var id in new[] { SuitcaseID.Red, SuitcaseID.Blue, SuitcaseID.Green })
            {
                var suitcase = Add<Suitcase>(game._contentRectTransform, id.ToString());
                suitcase._rectTransform = suitcase.GetComponent<RectTransform>();
                suitcase._dragPoint = Go(suitcase.transform, "DragPoint");
                suitcase._rigidbody2D = suitcase.gameObject.AddComponent<Rigidbody2D>();
                // _size is 1 for all three suitcases.
                suitcase._size = 1;
                game._suitCases.Add(id, suitcase);

                var slot = Add<SuitcaseSlot>(game._contentRectTransform, "Slot" + game._suitcaseSlots.Count);
                slot._slotImage = slot.gameObject.AddComponent<Image>();
                slot._attachPoint = Go(slot.transform, "AttachPoint").transform;
                game._suitcaseSlots.Add(slot);
            }
        }

        /// <summary>
        /// The table object itself is interactable. Its dirty look gets a renderer and a named
        /// sprite, but no highlight sprite, unlike the room bed.
        /// </summary>
        static StaffRoomTable StaffRoomTable(Transform staffRoom)
        {
            var table = Add<StaffRoomTable>(staffRoom, "Table");
            table.Interactable = true;
            table._normalStaffRoomTable = Add<NormalStaffRoomTable>(table.transform, "Normal");
            var dirty = table._dirtyStaffRoomTable = Add<DirtyStaffRoomTable>(table.transform, "Dirty");
            dirty._spriteRenderer = dirty.gameObject.AddComponent<SpriteRenderer>();
            dirty._normalSprite = new Sprite { name = "DirtyTable" };
            return table;
        }

        /// <summary>
        /// Mirrors the table: the purifier is interactable, and its empty look holds only a
        /// renderer and a named sprite.
        /// </summary>
        static WaterPurifier WaterPurifier(Transform staffRoom)
        {
            var purifier = Add<WaterPurifier>(staffRoom, "WaterPurifier");
            purifier.Interactable = true;
            purifier._normalWaterPurifier = Add<NormalWaterPurifier>(purifier.transform, "Normal");
            var empty = purifier._emptyWaterPurifier = Add<EmptyWaterPurifier>(purifier.transform, "Empty");
            empty._spriteRenderer = empty.gameObject.AddComponent<SpriteRenderer>();
            empty._normalSprite = new Sprite { name = "EmptyWaterPurifier" };
            return purifier;
        }

        /// <summary>
        /// Builds the elevator's floor menu, hidden, with one arrow item and one list item for each
        /// SectorID in floors, in the order given.
        /// </summary>
        static HotelElevatorSelectUI ElevatorSelectUI(Transform canvas, Hotel hotel, params SectorID[] floors)
        {
            var ui = Add<HotelElevatorSelectUI>(canvas, "HotelElevator");
            ui._hotel = hotel;
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._contentRectTransform = Go(ui.transform, "Content").GetComponent<RectTransform>();
            // _arrow is a single Arrow object, separate from the Arrows container created below,
            // which holds one arrow item per floor.
            ui._arrow = Go(ui.transform, "Arrow");
            ui._arrowSectorItems = new SerializedDictionary<SectorID, HotelElevatorArrowSectorItem>();
            ui._listSectorItems = new SerializedDictionary<SectorID, HotelElevatorListSectorItem>();
            // Arrows must exist before the floor loop, because ElevatorFloor finds it by name with
            // Transform.Find.
            Go(ui.transform, "Arrows");
            foreach (var id in floors) ElevatorFloor(ui, hotel, id);
            ui.gameObject.SetActive(false);
            return ui;
        }

        // A floor added to the elevator's arrow and list
        static void ElevatorFloor(HotelElevatorSelectUI ui, Hotel hotel, SectorID id)
        {
            // Both items are named after the sector object; for example, SectorID.Room gives Room
            // for each. The sector must therefore already be registered in hotel._sectors.
            var name = hotel._sectors[id].name;
            // The arrow item goes into the Arrows container and the list item into Content. Both
            // dictionaries are keyed by the same id.
            var arrow = Add<HotelElevatorArrowSectorItem>(ui.transform.Find("Arrows"), name);
            arrow._canvasGroup = arrow.gameObject.AddComponent<CanvasGroup>();
            arrow._image = arrow.gameObject.AddComponent<Image>();
            arrow._floorText = Label(arrow.transform, "Floor", "");
            ui._arrowSectorItems.Add(id, arrow);

            var item = Add<HotelElevatorListSectorItem>(ui._contentRectTransform, name);
            item._canvasGroup = item.gameObject.AddComponent<CanvasGroup>();
            item._image = item.gameObject.AddComponent<Image>();
            item._floorText = Label(item.transform, "Floor", "");
            item._nameText = Label(item.transform, "Name", "");
            // Only the list item has a name label and a badge image; the arrow item shows just the
            // floor.
            item._badgeImage = Add<Image>(item.transform, "Badge");
            ui._listSectorItems.Add(id, item);
        }
    }
}
