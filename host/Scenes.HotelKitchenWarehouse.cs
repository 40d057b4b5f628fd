/*
 * Extends the hotel that BuildHotel created. It finds the Hotel again, registers the Kitchen and
 * Warehouse sectors and appends both to the existing elevator menu. It also adds the hall and
 * party objects and puts the coffee machine into the staff room's spot objects. The coffee
 * machine, ladder and bulb carry the MiniGameIDs of the three games built here on the MiniGames
 * layer. The new sectors, the plan controller and the non-bulb warehouse objects are then handed
 * to the play scene's manager list.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel;
using Obmelia.PlayScene.Hotel.Kitchen;
using Obmelia.PlayScene.Hotel.StaffRoom;
using Obmelia.PlayScene.Hotel.Warehouse;
using Obmelia.PlayScene.Board;
using Obmelia.UISystem;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Capsule = Obmelia.PlayScene.MiniGame.RefillCoffeeCapsule;
using Bulbs = Obmelia.PlayScene.MiniGame.FixBulb;
using Clean = Obmelia.PlayScene.MiniGame.CleanWarehouse;

namespace Obmelia.Host
{
    // The hotel's kitchen (Main/Spots/Hotel/Kitchen: the burning pan, the opened refrigerator, its cook), its warehouse
    // (Main/Spots/Hotel/Warehouse: the keypad plate, the fallen ladder, the bulb) and the staff room's coffee machine; the two
    // floors join the elevator's list. Their mini-games under Main/Canvas/MiniGames.
    public static partial class Scenes
    {
        static partial void BuildHotelKitchenWarehouse(PlayParts parts)
        {
            // Passing true matters because BuildHotel leaves the hotel inactive. This builder must
            // run after BuildHotel, since it uses the hotel's _sectors, elevator UI and staff
            // room.
            var hotel = parts.Root.GetComponentInChildren<Hotel>(true);
            // The mini-game layer is only looked up here, not created; all three games below are
            // parented to it.
            var layer = parts.Canvas.Find("MiniGames");

            var kitchen = HotelSector<HotelKitchen>(hotel, SectorID.Kitchen, "Kitchen", s =>
            {
                s._setPoints = HotelSetPoints(s.transform);
                s._sortableObjects = new List<SortingGroup> { Add<SortingGroup>(s.transform, "Counter") };
                s._fadeRenderers = new List<SpriteRenderer>();
                s._elevatorMovePoint = HotelMovePoint(s.transform, "ElevatorDoor", SectorID.Elevator);
                s._spotObjects = new List<SpotObject> { KitchenPan(s.transform), KitchenRefrigerator(s.transform), KitchenDishWasher(s.transform) };
                // The five things are stored in kitchen fields and start inactive; the cook is
                // created inactive and is not stored.
                s._knife = KitchenThing(s.transform, "Knife");
                s._onion = KitchenThing(s.transform, "Onion");
                s._dirtyPot01 = KitchenThing(s.transform, "DirtyPot01");
                s._dirtyPot02 = KitchenThing(s.transform, "DirtyPot02");
                s._cloth = KitchenThing(s.transform, "Cloth");
                Add<Actor3D>(s.transform, "Cook").gameObject.SetActive(false);
            });
            // The plan controller sits under the kitchen. Its pan and refrigerator sub-controllers
            // point at the kitchen's own pan and refrigerator, which are searched including
            // inactive objects because the kitchen sector is switched off.
            hotel._planController = Add<HotelPlanController>(kitchen.transform, "Plans");
            hotel._planController._panPlanController._hotelPan = kitchen.GetComponentInChildren<HotelPan>(true);
            hotel._planController._refrigeratorPlanController._hotelRefrigerator = kitchen.GetComponentInChildren<HotelRefrigerator>(true);
            // Camera point and blocker are plain children of the hotel; the blocker starts hidden.
            hotel._cameraMovePoint = Go(hotel.transform, "CameraPoint").transform;
            hotel._blocker = Go(hotel.transform, "Blocker");
            hotel._blocker.SetActive(false);
            // The kitchen is appended after the floors BuildHotel passed in, so the list becomes
            // MainEntrance, Room, BossRoom, Kitchen, then Warehouse. This call must follow
            // HotelSector, because the item name is read from _sectors.
            ElevatorFloor(hotel._hotelElevatorSelectUI, hotel, SectorID.Kitchen);

            var warehouse = HotelSector<HotelWarehouse>(hotel, SectorID.Warehouse, "Warehouse", s =>
            {
                s._setPoints = HotelSetPoints(s.transform);
                s._sortableObjects = new List<SortingGroup> { Add<SortingGroup>(s.transform, "Shelves") };
                s._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(s.transform, "Lamp") };
                s._elevatorMovePoint = HotelMovePoint(s.transform, "ElevatorDoor", SectorID.Elevator);
                // All three warehouse objects go through WarehouseObject, so each carries a
                // collider, a MiniGameID and a bubble of its own besides its look's bubble.
                s._spotObjects = new List<SpotObject> { WarehousePasswordPlate(s.transform), WarehouseLadder(s.transform), WarehouseBulb(s.transform) };
            });
            ElevatorFloor(hotel._hotelElevatorSelectUI, hotel, SectorID.Warehouse);
            HotelWalkers(hotel);
            BuildCleanWarehouse(layer);
            BuildFixBulb(layer);

            // The staff room's _spotObjects list was created by BuildHotel; the coffee machine is
            // appended to it rather than replacing it.
            var staffRoom = hotel._sectors[SectorID.StaffRoom] as HotelStaffRoom;
            staffRoom._spotObjects.Add(CoffeeMachine(staffRoom.transform));
            BuildRefillCoffeeCapsule(layer);

            // the kitchen sets its objects' callbacks before their plans join them to the mini-games
            parts.Manager._managers.Add(kitchen);
            parts.Manager._managers.Add(hotel._planController);
            parts.Manager._managers.Add(warehouse);
            // The password plate and ladder join the manager list; the bulb is filtered out by
            // type and is not added.
            foreach (var spotObject in warehouse._spotObjects)
                if (spotObject is not Bulb) parts.Manager._managers.Add(spotObject);
        }

        // The pan left on the burner: its bubble is up; confirming it starts TurnOffHotelBurner
        static HotelPan KitchenPan(Transform kitchen)
        {
            // The normal pan starts hidden, so the burning look is what the kitchen shows first.
            var pan = Add<HotelPan>(kitchen, "Pan");
            pan._normalHotelPan = Add<NormalHotelPan>(pan.transform, "Normal");
            pan._normalHotelPan.gameObject.SetActive(false);
            var dirty = pan._dirtyHotelPan = Add<DirtyHotelPan>(pan.transform, "Dirty");
            dirty._interactable = true;
            dirty._spriteRenderer = dirty.gameObject.AddComponent<SpriteRenderer>();
            dirty._normalSprite = new Sprite { name = "BurningPan" };
            dirty._highlightSprite = new Sprite { name = "BurningPanHighlight" };
            dirty._bubble = HotelBubble(dirty.transform);
            // Show is called right away, unlike most bubbles in these builders, which stay hidden
            // after HotelBubble.
            dirty._bubble.Show();
            return pan;
        }

        // The refrigerator left open: its bubble is up; confirming it starts SortHotelRefrigerator
        static HotelRefrigerator KitchenRefrigerator(Transform kitchen)
        {
            var refrigerator = Add<HotelRefrigerator>(kitchen, "Refrigerator");
            refrigerator._normalHotelRefrigerator = Add<NormalHotelRefrigerator>(refrigerator.transform, "Normal");
            // Same pattern as the pan: the normal refrigerator is hidden, and the opened look is
            // interactable, has a highlight sprite and shows its bubble at once.
            refrigerator._normalHotelRefrigerator.gameObject.SetActive(false);
            var opened = refrigerator._openedHotelRefrigerator = Add<OpenedHotelRefrigerator>(refrigerator.transform, "Opened");
            opened._interactable = true;
            opened._spriteRenderer = opened.gameObject.AddComponent<SpriteRenderer>();
            opened._normalSprite = new Sprite { name = "OpenedRefrigerator" };
            opened._highlightSprite = new Sprite { name = "OpenedRefrigeratorHighlight" };
            opened._bubble = HotelBubble(opened.transform);
            opened._bubble.Show();
            return refrigerator;
        }

        // A kitchen thing an earlier chore brings out (hidden until then)
        static SpotObject KitchenThing(Transform kitchen, string name)
        {
            // A plain SpotObject with no renderer or bubble, only a named inactive object.
            var thing = Add<SpotObject>(kitchen, name);
            thing.gameObject.SetActive(false);
            return thing;
        }

        // The staff room's coffee machine: empty in the evening, refilled by RefillCoffeeCapsule
        static CoffeeMachine CoffeeMachine(Transform staffRoom)
        {
            var machine = Add<CoffeeMachine>(staffRoom, "CoffeeMachine");
            // This is the ID BuildRefillCoffeeCapsule passes to MgGame, so the machine and the
            // game refer to the same mini-game.
            machine._workMiniGameID = MiniGameID.HotelStaffRoom_CoffeeCapsule;
            machine._collider = machine.gameObject.AddComponent<BoxCollider2D>();
            machine._bubble = HotelBubble(machine.transform);
            machine._normalCoffeeMachine = Add<NormalCoffeeMachine>(machine.transform, "Normal");
            // _normalDisplay points at the normal look itself. The machine has one bubble on its
            // own object and another on the empty look.
            machine._normalDisplay = machine._normalCoffeeMachine;
            var empty = machine._emptyCoffeeMachine = Add<EmptyCoffeeMachine>(machine.transform, "Empty");
            // Only the empty look is interactable, and it links back to its machine.
            empty._coffeeMachine = machine;
            empty._interactable = true;
            empty._spriteRenderer = empty.gameObject.AddComponent<SpriteRenderer>();
            empty._bubble = HotelBubble(empty.transform);
            return machine;
        }

        // Drag each capsule onto the slot of its kind
        static void BuildRefillCoffeeCapsule(Transform layer)
        {
            var game = MgGame<Capsule.RefillCoffeeCapsule>(layer, "RefillCoffeeCapsule", MiniGameID.HotelStaffRoom_CoffeeCapsule);
            var content = game._contentRectTransform;
            game._graphicRaycaster = game.gameObject.AddComponent<GraphicRaycaster>();
            // The game's GraphicRaycaster is added and then disabled, unlike the one the FixBulb
            // game gets.
            game._graphicRaycaster.enabled = false;
            game._miniGameNavView = Add<PlayScene.Navigation.MiniGameNavView>(content, "NavView");
            game._miniGameNavView._clouds = Go(game._miniGameNavView.transform, "Clouds").AddComponent<CanvasGroup>();
            game._miniGameNavView._foreground = Go(game._miniGameNavView.transform, "Foreground");
            // The kinds array fixes both the sprite set and the row order; capsule i and slot i
            // share a row.
            var kinds = new[] { Capsule.CapsuleID.Espresso, Capsule.CapsuleID.Latte, Capsule.CapsuleID.Mocha };
            game._coffeeCapsuleSprites = MgSprites(kinds);
            game._coffeeCapsules = new Dictionary<Capsule.CapsuleID, Capsule.CoffeeCapsule>();
            game._targetCoffeeCapsules = new Dictionary<int, Capsule.TargetCoffeeCapsule>();
            for (int i = 0; i < kinds.Length; i++)
            {
                var capsule = Go(content, kinds[i].ToString()).AddComponent<Capsule.CoffeeCapsule>();
                capsule._rectTransform = capsule.GetComponent<RectTransform>();
                // Capsules sit in a left column and slots in a right one, 150 apart. For i = 2
                // (Mocha), the capsule is at (-300, 300) and its slot at (300, 300).
                capsule._rectTransform.anchoredPosition = new Vector2(-300f, 150f * i);
                capsule._image = capsule.gameObject.AddComponent<Image>();
                capsule._dragPoint = Go(capsule.transform, "DragPoint");
                game._coffeeCapsules.Add(kinds[i], capsule);

                var slot = Add<Capsule.TargetCoffeeCapsule>(content, "Slot" + kinds[i]);
                slot.GetComponent<RectTransform>().anchoredPosition = new Vector2(300f, 150f * i);
                slot._image = slot.gameObject.AddComponent<Image>();
                slot._capsuleID = kinds[i];
                // Slots are keyed by row index, not by kind; _capsuleID records the kind of that
                // row.
                game._targetCoffeeCapsules.Add(i, slot);
            }
        }
    
        // The hall's fog and backdrop, and the party walking into the back rooms with its move points
        static void HotelWalkers(Hotel hotel)
        {
            // Main holds the hidden fog and the back crop renderer; the party's lead gets a Spine
            // SkeletonGraphic for its animation.
            var main = Add<HotelMain>(hotel.transform, "Main");
            main._fog = Add<HotelFog>(main.transform, "Fog");
            main._fog.gameObject.SetActive(false);
            main._backCrop = Add<SpriteRenderer>(main.transform, "BackCrop");
            var party = Add<PartyCharacter>(hotel.transform, "Party");
            party._characterAnimation = Add<CharacterAnimation>(party.transform, "Lead");
            party._characterAnimation._mainSkeletonGraphic = party._characterAnimation.gameObject.AddComponent<SkeletonGraphic>();
            var moves = Add<MoveSettings>(hotel.transform, "Moves");
            // The hall destination is a full hotel move point targeting MainEntrance, of which
            // only the transform is kept; the elevator stop is a bare object.
            moves._castleMovementDestination = HotelMovePoint(moves.transform, "Hall", SectorID.MainEntrance).transform;
            moves._elevatorDestination._point = Go(moves.transform, "ElevatorStop").transform;
        }

        // The keypad plate by the warehouse door: red in the evening, solved with EnterPassword
        static PasswordPlate WarehousePasswordPlate(Transform warehouse)
        {
            // The plate's work ID is Maintenance, for which no mini-game is built in these
            // builders.
            var plate = WarehouseObject<PasswordPlate>(warehouse, "PasswordPlate", MiniGameID.Maintenance);
            plate._normalPasswordPlate = Add<NormalPasswordPlate>(plate.transform, "Normal");
            var red = plate._redPasswordPlate = Add<RedPasswordPlate>(plate.transform, "Red");
            red._passwordPlate = plate;
            red._interactable = true;
            red._spriteRenderer = red.gameObject.AddComponent<SpriteRenderer>();
            red._bubble = HotelBubble(red.transform);
            // _normalDisplay is set to the red look, not to the normal one.
            plate._normalDisplay = red;
            return plate;
        }

        // The ladder fallen among the warehouse junk: once the door is open, CleanWarehouse clears it
        static Ladder WarehouseLadder(Transform warehouse)
        {
            // The ladder uses HotelWarehouse_Clean, the same ID BuildCleanWarehouse gives its
            // game; its _normalDisplay is likewise the fallen look.
            var ladder = WarehouseObject<Ladder>(warehouse, "Ladder", MiniGameID.HotelWarehouse_Clean);
            ladder._normalLadder = Add<NormalLadder>(ladder.transform, "Normal");
            var fallen = ladder._fallenLadder = Add<FallenLadder>(ladder.transform, "Fallen");
            fallen._ladder = ladder;
            fallen._spriteRenderer = fallen.gameObject.AddComponent<SpriteRenderer>();
            fallen._bubble = HotelBubble(fallen.transform);
            ladder._normalDisplay = fallen;
            return ladder;
        }

        // The warehouse bulb: its broken look starts FixBulb
        static Bulb WarehouseBulb(Transform warehouse)
        {
            var bulb = WarehouseObject<Bulb>(warehouse, "Bulb", MiniGameID.HotelWarehouse_Bulb);
            bulb._normalBulb = Add<NormalBulb>(bulb.transform, "Normal");
            // The normal bulb starts hidden, so the broken look shows first; the bulb's
            // HotelWarehouse_Bulb matches BuildFixBulb.
            bulb._normalBulb.gameObject.SetActive(false);
            var broken = bulb._brokenBulb = Add<BrokenBulb>(bulb.transform, "Broken");
            broken._bulb = bulb;
            broken._spriteRenderer = broken.gameObject.AddComponent<SpriteRenderer>();
            broken._bubble = HotelBubble(broken.transform);
            return bulb;
        }

        /// <summary>
        /// Shared setup for warehouse objects: the object itself gets its mini-game ID, a
        /// BoxCollider2D and a hidden bubble. It is returned as T so callers can fill in its typed
        /// looks.
        /// </summary>
        static T WarehouseObject<T>(Transform warehouse, string name, MiniGameID miniGameID) where T : SpotObject
        {
            var spotObject = Add<T>(warehouse, name);
            spotObject._workMiniGameID = miniGameID;
            spotObject._collider = spotObject.gameObject.AddComponent<BoxCollider2D>();
            spotObject._bubble = HotelBubble(spotObject.transform);
            return spotObject;
        }

        // Drag the junk on the warehouse floor into the box
        static void BuildCleanWarehouse(Transform layer)
        {
            var game = MgGame<Clean.CleanWarehouse>(layer, "CleanWarehouse", MiniGameID.HotelWarehouse_Clean);
            var content = game._contentRectTransform;
            // Floor and Junk rects come from MgRect with the given numbers. The trash items are
            // parented to the Junk rect, which is stored as the box's inside.
            game._floorRectTransform = MgRect(content, "Floor", 0f, -200f);
            game._boxInsideRectTransform = MgRect(content, "Junk", -200f, 0f);
            game._box = Add<Clean.CleanWarehouseBox>(content, "Box");
            // Three trash items with ids 0 to 2, named Trash1 to Trash3 and placed 120 apart to
            // the left; for example, i = 2 gives Trash3 at (-240, 0).
            for (int i = 0; i < 3; i++)
            {
                var trash = Add<Clean.WarehouseTrash>(game._boxInsideRectTransform, "Trash" + (i + 1));
                trash._id = i;
                trash._rectTransform = trash.GetComponent<RectTransform>();
                trash._rectTransform.anchoredPosition = new Vector2(-120f * i, 0f);
                trash._image = trash.gameObject.AddComponent<Image>();
                trash._dragPoint = Go(trash.transform, "DragPoint");
            }
        }

        // Take a new bulb, then the dark socket it goes in, for each of the four sockets
        static void BuildFixBulb(Transform layer)
        {
            var game = MgGame<Bulbs.FixBulb>(layer, "FixBulb", MiniGameID.HotelWarehouse_Bulb);
            var content = game._contentRectTransform;
            // The line controller is added under Content and takes Content as its root rect.
            Add<MasterData.BulbLineController>(content, "Lamps")._rootRectTransform = content;
            game._graphicRaycaster = game.gameObject.AddComponent<GraphicRaycaster>();
            // Four bulbs in this order. Socket i gets the kind at the same index as its _bulbID,
            // so BigBulb1 pairs with Socket1 and SmallBulb4 with Socket4.
            var kinds = new[] { Bulbs.BulbID.BigBulb1, Bulbs.BulbID.BigBulb2, Bulbs.BulbID.SmallBulb3, Bulbs.BulbID.SmallBulb4 };
            game._bulbs = new Dictionary<Bulbs.BulbID, Bulbs.ReplaceableBulb>();
            game._targetBulbs = new Dictionary<int, Bulbs.TargetBulb>();
            for (int i = 0; i < kinds.Length; i++)
            {
                var bulb = Add<Bulbs.ReplaceableBulb>(content, kinds[i].ToString());
                bulb._rectTransform = bulb.GetComponent<RectTransform>();
                bulb._image = bulb.gameObject.AddComponent<Image>();
                bulb._dragPoint = Go(bulb.transform, "DragPoint");
                game._bulbs.Add(kinds[i], bulb);

                var socket = Add<Bulbs.TargetBulb>(content, "Socket" + (i + 1));
                socket._bulbID = kinds[i];
                // The lit image is a child named Lit, while the silhouette Image sits on the
                // socket's own object.
                socket._image = Add<Image>(socket.transform, "Lit");
                socket._silhouetteImage = socket.gameObject.AddComponent<Image>();
                // Sockets are keyed by index 0 to 3, while bulbs are keyed by BulbID.
                game._targetBulbs.Add(i, socket);
            }
        }
    }
}
