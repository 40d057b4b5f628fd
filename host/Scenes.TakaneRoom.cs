/*
 * Builds Takane's room, the second floor hallway, the toilet and the HangFrame mini-game by adding
 * components under the found Home object and filling their serialized fields directly.
 * BuildTakaneRoom first adds an EnvironmentManager and a MinigameNavigateSystem under the play
 * root, then calls one builder per room, and finally builds the HangFrame game under the canvas's
 * MiniGames layer. Each room builder keeps the same order: create the room component, fill its set
 * points, lists and doors, pass it to Room, then add its spot objects and append them to the
 * room's _spotObjects. Only the Takane room builder returns its room, so the caller can enlist
 * that room and its bookcase with the scene manager.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;
using Obmelia.PlayScene.Home.Pool;
using Obmelia.PlayScene.Home.SecondFloor;
using Obmelia.PlayScene.Home.TakaneRoom;
using Obmelia.PlayScene.Home.Toilet;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Hang = Obmelia.PlayScene.MiniGame.HangFrame;

namespace Obmelia.Host
{
    // The home's upper rooms and the toilet (Main/Spots/Home/<Room>/<Object>, each with its mini-map button): Takane's
    // room (Frame, Pot, bookcase), the second floor hallway (dirty floor, fox statue, little pot), the toilet (pool
    // machine); and the HangFrame game (Main/Canvas/MiniGames/HangFrame/Content).
    public static partial class Scenes
    {
        static partial void BuildTakaneRoom(PlayParts parts)
        {
            var home = parts.Root.GetComponentInChildren<Home>(true);
            // Without a Home there is nowhere to hang the rooms, so nothing is built at all, not
            // even the EnvironmentManager or the navigate system.
            if (home == null) return;
            // The environment manager is made before the rooms because the Takane room keeps a
            // reference to it; its EventWindow child is a plain object held as ActiveEventWindow.
            var environment = Add<EnvironmentManager>(parts.Root.transform, "EnvironmentManager");
            environment.ActiveEventWindow = Go(environment.transform, "EventWindow");
            Add<MinigameNavigateSystem>(parts.Root.transform, "MinigameNavigateSystem");

            var takaneRoom = TakaneRoom(home, environment);
            SecondFloorHallway(home);
            Toilet(home);
            // Transform.Find with a plain name looks only at direct children of the canvas, so
            // layer is null unless a child named exactly MiniGames exists.
            var layer = parts.Canvas.Find("MiniGames");
            BuildHangFrame(layer);
            // the room and its bookcase take their part in the play scene's phases (subscribe, apply play data)
            parts.Manager._managers.AddRange(new MonoBehaviour[] { takaneRoom, takaneRoom.GetComponentInChildren<TakaneRoomBookcase>(true) });
        }

        /// <summary>
        /// The three lists are created empty here and only _spotObjects is filled, with the frame,
        /// pot and bookcase at the end; the room is returned for the caller's manager list.
        /// </summary>
        static HomeTakaneRoom TakaneRoom(Home home, EnvironmentManager environment)
        {
            var room = Add<HomeTakaneRoom>(home.transform, "TakaneRoom");
            // SetPoints gives the room its standard set points; the Sofa object is then stored
            // under SofaStanding, adding that key or replacing what SetPoints put there.
            room._setPoints = SetPoints(room.transform);
            room._setPoints[SetPointID.SofaStanding] = Go(room.transform, "Sofa").transform;
            room._sortableObjects = new List<SortingGroup>();
            room._spotObjects = new List<SpotObject>();
            room._shiningObjects = new List<ShiningObjectBase>();
            room._fadeRenderers = new List<SpriteRenderer>();
            room._livingRoomMovePoint = Door(room.transform, "LivingRoomDoor", RoomID.LivingRoom);
            room._livingRoomMoveSpriteRenderer = Add<SpriteRenderer>(room.transform, "LivingRoomMove");
            room._takane = Add<HomeRoomCharacter>(room.transform, "Takane");
            // The RectTransform is read from the room's own object rather than added, so _rootRect
            // is null unless that object already carries one.
            room._rootRect = room.GetComponent<RectTransform>();
            room._blackMask = Add<SpriteRenderer>(room.transform, "BlackMask");
            room._environmentManager = environment;
            // Room is called once the room's own fields are filled and before any of its spot
            // objects exist.
            Room(home, RoomID.TakaneRoom, room, "Takane's Room");

            // The frame has a normal and an empty version; only the empty one gets sprites, a
            // bubble and _interactable set to true.
            var frame = Add<Frame>(room.transform, "Frame");
            frame._normalFrame = Add<NormalFrame>(frame.transform, "NormalFrame");
            frame._emptyFrame = Add<EmptyFrame>(frame.transform, "EmptyFrame");
            (frame._emptyFrame._spriteRenderer, frame._emptyFrame._normalSprites, frame._emptyFrame._highlightSprites) = PartSprites(frame._emptyFrame);
            frame._emptyFrame._bubble = Bubble(frame._emptyFrame.transform);
            frame._emptyFrame._interactable = true;

            // The pot follows the frame's pattern: the dry version carries the sprites and bubble,
            // and the comment label starts hidden with empty text.
            var pot = Add<Pot>(room.transform, "Pot");
            pot._normalPot = Add<NormalPot>(pot.transform, "NormalPot");
            pot._dryPot = Add<DryPot>(pot.transform, "DryPot");
            (pot._dryPot._spriteRenderer, pot._dryPot._normalSprites, pot._dryPot._highlightSprites) = PartSprites(pot._dryPot);
            pot._dryPot._bubble = Bubble(pot._dryPot.transform);
            pot._commentText = Label(pot.transform, "Comment", "");
            pot._commentText.gameObject.SetActive(false);

            // The bookcase's two states are plain GameObjects rather than components: one for the
            // normal shelf, one for the shelf with the fish bowl.
            var bookcase = Add<TakaneRoomBookcase>(room.transform, "Bookcase");
            bookcase._normalBookcase = Go(bookcase.transform, "Normal");
            bookcase._fishBowlBookcase = Go(bookcase.transform, "FishBowl");
            // Only these three parents become spot objects; sub-parts such as EmptyFrame or DryPot
            // are reached through the fields set on them above.
            room._spotObjects.AddRange(new SpotObject[] { frame, pot, bookcase });
            return room;
        }

        /// <summary>
        /// _movePoints is never assigned here, so the hallway component must already hold a list
        /// there when it is added, or the AddRange below fails.
        /// </summary>
        static void SecondFloorHallway(Home home)
        {
            var room = Add<HomeSecondFloorHallway>(home.transform, "SecondFloor");
            room._setPoints = SetPoints(room.transform);
            room._spotObjects = new List<SpotObject>();
            room._shiningObjects = new List<ShiningObjectBase>();
            room._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(room.transform, "NightLight") };
            room._asamiRoomMovePoint = Door(room.transform, "AsamiRoomDoor", RoomID.AsamiRoom);
            // Only the Asami door gets its own SpriteRenderer, added on the object Door created.
            room._asamiRoomMovePoint._spriteRenderer = room._asamiRoomMovePoint.gameObject.AddComponent<SpriteRenderer>();
            room._playerRoomMovePoint = Door(room.transform, "PlayerRoomDoor", RoomID.PlayerRoom);
            room._livingRoomMovePoint = Door(room.transform, "Stairs", RoomID.LivingRoom);
            // The doors are collected in _movePoints in the order Asami room, player room, stairs.
            room._movePoints.AddRange(new[] { room._asamiRoomMovePoint, room._playerRoomMovePoint, room._livingRoomMovePoint });
            room._livingRoomMoveSpriteRenderer = Add<SpriteRenderer>(room.transform, "LivingRoomMove");
            Room(home, RoomID.SecondFloor, room, "Hallway");

            // The dirty floor and the little pot are single objects wired directly; the statue
            // instead has normal and broken children.
            var floor = Add<SecondDirtyFloor>(room.transform, "SecondDirtyFloor");
            (floor._spriteRenderer, floor._normalSprites, floor._highlightSprites) = PartSprites(floor);
            floor._bubble = Bubble(floor.transform);
            floor._interactable = true;

            var statue = Add<FoxStatue>(room.transform, "FoxStatue");
            statue._normalFoxStatue = Add<NormalFoxStatue>(statue.transform, "NormalFoxStatue");
            statue._brokenFoxStatue = Add<BrokenFoxStatue>(statue.transform, "BrokenFoxStatue");
            (statue._brokenFoxStatue._spriteRenderer, statue._brokenFoxStatue._normalSprites, statue._brokenFoxStatue._highlightSprites) = PartSprites(statue._brokenFoxStatue);
            statue._brokenFoxStatue._bubble = Bubble(statue._brokenFoxStatue.transform);
            // The broken statue keeps a back reference to its parent, linking the two in both
            // directions.
            statue._brokenFoxStatue._foxStatue = statue;

            var littlePot = Add<LittlePot>(room.transform, "LittlePot");
            (littlePot._spriteRenderer, littlePot._normalSprites, littlePot._highlightSprites) = PartSprites(littlePot);
            littlePot._bubble = Bubble(littlePot.transform);
            littlePot._interactable = true;
            room._spotObjects.AddRange(new SpotObject[] { floor, statue, littlePot });
        }

        static void Toilet(Home home)
        {
            var room = Add<HomeToilet>(home.transform, "Toilet");
            room._setPoints = SetPoints(room.transform);
            room._spotObjects = new List<SpotObject>();
            room._shiningObjects = new List<ShiningObjectBase>();
            room._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(room.transform, "Light") };
            room._livingRoomMovePoint = Door(room.transform, "LivingRoomDoor", RoomID.LivingRoom);
            Room(home, RoomID.Toilet, room, "Toilet");

            var map = Add<HomeRoomMap>(room.transform, "Map");
            // The map ties the present pool site flag to the toilet's In set point, so SetPoints
            // must have produced an In entry before this line.
            map._mapPoints = new SerializedDictionary<FlagID, Transform> { { FlagID.CHR_PresentPoolSitePoint, room._setPoints[SetPointID.In] } };
            // The pool machine is the toilet's only spot object.
            var machine = Add<PoolMachine>(room.transform, "PoolMachine");
            (machine._spriteRenderer, machine._normalSprites, machine._highlightSprites) = PartSprites(machine);
            machine._bubble = Bubble(machine.transform);
            room._spotObjects.Add(machine);
        }

        // Three pictures to drag onto the hooks of the same timeline (Frame<N> onto Slot<FrameID>)
        static void BuildHangFrame(Transform layer)
        {
            // MgGame supplies the game and its content rect; the content gets its own Canvas, and
            // the GraphicRaycaster needs that Canvas on the same object to hit its images.
            var game = MgGame<Hang.HangFrame>(layer, "HangFrame", MiniGameID.TakaneRoom_HangFrame);
            var content = game._contentRectTransform;
            content.gameObject.AddComponent<Canvas>();
            game._graphicRaycaster = content.gameObject.AddComponent<GraphicRaycaster>();
            game._frames = new Dictionary<int, Hang.FrameToHang>();
            game._frameSlots = new Dictionary<FrameID, Hang.FrameSlot>();
            game._frameSprites = new Dictionary<FrameID, Sprite>();
            // The order of ids fixes the columns: for i = 0, 1, 2 the x position is -300, 0 and
            // 300; slots sit at y 200 and the frames to drag below them at y -200.
            var ids = new[] { FrameID.Past, FrameID.Present, FrameID.Future };
            for (int i = 0; i < ids.Length; i++)
            {
                var slot = MgRect(content, "Slot" + ids[i], -300 + 300 * i, 200).gameObject.AddComponent<Hang.FrameSlot>();
                slot.gameObject.AddComponent<Image>();
                slot._attachPoint = Go(slot.transform, "AttachPoint").transform;
                game._frameSlots.Add(ids[i], slot);
                // Each slot sprite is a bare Sprite named after its FrameID, for example
                // FramePast, and is keyed by that ID.
                game._frameSprites.Add(ids[i], new Sprite { name = "Frame" + ids[i] });

                // Frames are keyed 1 to 3 by i + 1, so a frame number and a FrameID are linked
                // only by loop position: Frame1 sits under SlotPast, Frame3 under SlotFuture.
                var frame = MgRect(content, "Frame" + (i + 1), -300 + 300 * i, -200).gameObject.AddComponent<Hang.FrameToHang>();
                frame._rectTransform = frame.GetComponent<RectTransform>();
                frame._image = frame.gameObject.AddComponent<Image>();
                frame._dragPoint = Go(frame.transform, "DragPoint");
                game._frames.Add(i + 1, frame);
            }
        }
    }
}
