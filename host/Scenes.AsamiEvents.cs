/*
 * Builds eight room events under the event manager's event parent and fills their serialized
 * fields: Asami's galaxy star and space ship start and end, and Takane's fish bowl and find ring
 * start and end. It also adds an AppManager on the play root, whose talk cells sit on the canvas.
 * The four Asami events come from AsamiEvent, which adds a Player body and an AsamiRoom child and
 * stores the room before the caller reads _eventAsamiRoom. Takane's events get their rooms
 * directly from SceneEvent's result. Nothing is built when the play root holds no EventManager.
 */
using Constants.Gimmick;
using Obmelia.GameSystem;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // Asami's galaxy star and space ship scenes and Takane's fish bowl and ring scenes joined to the event driver (EventManager finds
    // them under its Events object): each holds its room (hidden until the event is activated) and the figures it switches;
    // the app UI the fish bowl scenes drive (AppManager).
    public static partial class Scenes
    {
        static partial void BuildAsamiEvents(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            // Returning here also skips the AppManager and its talk cells, since they are built
            // further down.
            if (events == null) return;
            var parent = events.EventParent;

            var starStart = AsamiEvent<AsamiGalaxyStarStart>(parent, EventID.Mission_Asami_Galaxy_Star_Start);
            // Figure puts the named gimmick component on a child of the room, so these figures
            // carry the type the event drives.
            starStart._playingAsami = Figure<AsamiPlayingEventGimmick>(starStart._eventAsamiRoom, "PlayingAsami");
            starStart._sitAsami = Go(starStart._eventAsamiRoom.transform, "SitAsami");

            var starEnd = AsamiEvent<AsamiGalaxyStarEnd>(parent, EventID.Mission_Asami_Galaxy_Star_End);
            starEnd._standAsami = Go(starEnd._eventAsamiRoom.transform, "StandAsami");
            starEnd._shiningAsami = Go(starEnd._eventAsamiRoom.transform, "ShiningAsami");
            // The refresh list holds just the room's Window child.
            starEnd._timelyRefreshes = new[] { Go(starEnd._eventAsamiRoom.transform, "Window") };

            var shipStart = AsamiEvent<AsamiSpaceShipStart>(parent, EventID.Mission_Asami_SpaceShip_Start);
            var room = shipStart._eventAsamiRoom;
            shipStart._playingAsami = Figure<AsamiPlayingEventGimmick>(room, "PlayingAsami");
            shipStart._turnHeadAsami = Go(room.transform, "TurnHeadAsami");
            shipStart._provokeAsami = Figure<AsamiProvokeEventGimmick>(room, "ProvokeAsami");
            shipStart._sitPlayer = Figure<PlayerSitEventGimmick>(room, "SitPlayer");
            shipStart._standPlayer = Figure<PlayerStandEventGimmick>(room, "StandPlayer");

            var shipEnd = AsamiEvent<AsamiSpaceShipEnd>(parent, EventID.Mission_Asami_SpaceShip_End);
            shipEnd._timelyRefreshes = new[] { Go(shipEnd._eventAsamiRoom.transform, "Window") };
            // The rabbit stair hangs off the ship end event's own transform, not its room, and its
            // four effect parts are children of the stair.
            var stair = Add<DewScene2AsamiRabbitStairGimmick>(shipEnd.transform, "RabbitStair");
            stair._efc1 = Hidden(stair.transform, "Effect1");
            stair._efc2 = Hidden(stair.transform, "Effect2");
            stair._glow = Hidden(stair.transform, "Glow");
            stair._blk = Hidden(stair.transform, "Black");

            var app = Add<AppManager>(parts.Root.transform, "AppManager");
            var bowlStart = SceneEvent<TakaneFishBowlStart>(parent, EventID.Mission_Takane_FishBowl_Start);
            bowlStart._eventLivingRoom = Hidden(bowlStart.transform, "LivingRoom");
            bowlStart._watchingTVTakane = Go(bowlStart._eventLivingRoom.transform, "WatchingTVTakane");
            bowlStart._turnHeadTakane = Hidden(bowlStart._eventLivingRoom.transform, "TurnHeadTakane");
            bowlStart._standingPlayer = Go(bowlStart._eventLivingRoom.transform, "StandingPlayer");
            bowlStart._turnHeadPlayer = Hidden(bowlStart._eventLivingRoom.transform, "TurnHeadPlayer");
            var bowlEnd = SceneEvent<TakaneFishBowlEnd>(parent, EventID.Mission_Takane_Fishbowl_End);
            bowlEnd._eventTakaneRoom = Hidden(bowlEnd.transform, "TakaneRoom");
            bowlEnd._standingTakane = Go(bowlEnd._eventTakaneRoom.transform, "StandingTakane");
            bowlEnd._player = Go(bowlEnd._eventTakaneRoom.transform, "Player");
            bowlEnd._chewTakane = Hidden(bowlEnd._eventTakaneRoom.transform, "ChewTakane");
            // The fish bowl end gets an empty refresh array rather than none.
            bowlEnd._timelyRefreshes = new GameObject[0];

            // Takane's ring scene: the start of her find ring mission (its start event is ObmeliaMenu_C11)
            var ring = SceneEvent<TakaneFindRingStart>(parent, EventID.ObmeliaMenu_C11);
            ring._eventTakaneRoom = Hidden(ring.transform, "TakaneRoom");
            ring._findingTakane = Hidden(ring._eventTakaneRoom.transform, "FindingTakane");
            ring._turnHeadTakane = Hidden(ring._eventTakaneRoom.transform, "TurnHeadTakane");
            ring._thinkingTakane = Hidden(ring._eventTakaneRoom.transform, "ThinkingTakane");
            var ringEnd = SceneEvent<TakaneFindRingEnd>(parent, EventID.ObmeliaMenu_C11End);
            ringEnd._eventTakaneRoom = Hidden(ringEnd.transform, "TakaneRoom");
            ringEnd._standingTakane = Hidden(ringEnd._eventTakaneRoom.transform, "StandingTakane");
            ringEnd._surprisedTakane = Hidden(ringEnd._eventTakaneRoom.transform, "SurprisedTakane");
            ringEnd._thanksTakane = Hidden(ringEnd._eventTakaneRoom.transform, "ThanksTakane");
            ringEnd._timelyRefreshes = new GameObject[0];
            // The talk cells are made last, after every event, and both are handed to the app
            // manager's root UI together.
            app._rootUI._talkObjects = new[] { TalkCell(parts.Canvas, "TalkNfB"), TalkCell(parts.Canvas, "TalkNgB") };
        }

        /// <summary>
        /// The room field is set per concrete type through the switch, so _eventAsamiRoom is
        /// already filled when the caller reads it on the next line.
        /// </summary>
        static T AsamiEvent<T>(Transform parent, EventID id) where T : AsamiRoomEventBase
        {
            var ev = SceneEvent<T>(parent, id);
            Add<EventPlayerBody>(ev.transform, "Player");
            var room = Hidden(ev.transform, "AsamiRoom");
            switch (ev)
            {
                case AsamiGalaxyStarStart e: e._eventAsamiRoom = room; break;
                case AsamiGalaxyStarEnd e: e._eventAsamiRoom = room; break;
                case AsamiSpaceShipStart e: e._eventAsamiRoom = room; break;
                case AsamiSpaceShipEnd e: e._eventAsamiRoom = room; break;
            }
            return ev;
        }

        /// <summary>
        /// Both labels start empty, and the cell is deactivated so it stays out of sight until the
        /// talk UI uses it.
        /// </summary>
        static GameObject TalkCell(Transform canvas, string name)
        {
            var cell = Add<TalkUICell>(canvas, name);
            cell._nameText = Label(cell.transform, "Name", "");
            cell._text = Label(cell.transform, "Text", "");
            cell.gameObject.SetActive(false);
            return cell.gameObject;
        }

        /// <summary>
        /// Returns the GameObject rather than the component, since the event fields hold
        /// GameObjects.
        /// </summary>
        static GameObject Figure<T>(GameObject room, string name) where T : Component => Add<T>(room.transform, name).gameObject;
    }
}
