/*
 * Builds a home spot with one room holding a rabbit house and a rabbit, and registers it with the
 * spot manager and the town map. Next it adds the rabbit-hunt NPCs, a rock and a further NPC to
 * the beach's main sector. Last it makes three story events under the event manager. The spot part
 * is skipped when any manager is missing, while the beach part always runs.
 */
using System.Collections.Generic;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.MainSector;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.MioHome;
using Obmelia.PlayScene.MioHome.MioRoom;
using Spine.Unity;
using UnityEngine;

namespace Obmelia.Host
{
    // Mio's home (its room with the rabbit and the rabbit's house) with its marker on the town map, and the beach people
    // of Mio's rabbit hunt (three who give hints, the rock) and Haruko, and Mio's rabbit events.
    public static partial class Scenes
    {
        static partial void BuildRabbitHunt(PlayParts parts)
        {
            var spots = parts.Root.transform.Find("Spots");
            var spotManager = parts.Root.GetComponentInChildren<SpotManager>(true);
            var mapManager = parts.Root.GetComponentInChildren<MapUIManager>(true);
            // All three lookups must succeed, or the home is not built and gets no map marker.
            if (spots != null && spotManager != null && mapManager != null)
            {
                spotManager._spots[SpotID.MioHome] = MioHome(spots);
                MapMarker(mapManager, mapManager._mapUI.transform, SpotID.MioHome);
            }

            // This reuses the beach sector resolved earlier, or its fallback holder under Npcs, so
            // these NPCs sit with the cleaning and the old man.
            var beach = NpcSector(parts, "Beach", "MainSector");
            foreach (var name in new[] { "FindRabbitNPC1", "FindRabbitNPC2", "FindRabbitNPC3", "FindRabbitRock" })
            {
                // The cast gives the switch a common SpotObject type. The default branch covers
                // the last name, FindRabbitRock.
                var npc = name switch
                {
                    "FindRabbitNPC1" => (SpotObject)Add<BeachFindRabbitNPC1>(beach, name),
                    "FindRabbitNPC2" => Add<BeachFindRabbitNPC2>(beach, name),
                    "FindRabbitNPC3" => Add<BeachFindRabbitNPC3>(beach, name),
                    _ => Add<BeachFindRabbitRock>(beach, name),
                };
                // Each bubble starts hidden.
                var bubble = Go(npc.transform, "Bubble");
                bubble.SetActive(false);
                // The type patterns reach each concrete class to set its bubble and make it
                // interactable. One case matches per object, in the same order the names were
                // listed.
                switch (npc)
                {
                    case BeachFindRabbitNPC1 a: a._bubble = bubble; a._interactable = true; break;
                    case BeachFindRabbitNPC2 b: b._bubble = bubble; b._interactable = true; break;
                    case BeachFindRabbitNPC3 c: c._bubble = bubble; c._interactable = true; break;
                    case BeachFindRabbitRock r: r._bubble = bubble; r._interactable = true; break;
                }
                npc.gameObject.AddComponent<SpriteRenderer>();
            }
            var haruko = Add<BeachHaruko>(beach, "Haruko");
            haruko._bubble = Bubble(haruko.transform).gameObject;
            haruko.gameObject.AddComponent<SpriteRenderer>();
            // Init runs after the bubble and sprite renderer are attached.
            haruko.Init();

            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            // Without an EventManager the events are skipped while the NPCs remain.
            if (events != null) MioFindRabbitEvents(events.EventParent);
        }

        // Mio's events of the Tsumi list: the walk to the beach, the rabbit found (lured out of the rock, then home in her room),
        // and the kitchen free of bugs
        static void MioFindRabbitEvents(Transform parent)
        {
            // The walk event shows a hidden beach scene with a background sprite. It has no
            // objects to refresh over time, and its data holds a separate hidden BG.
            var walk = SceneEvent<MioFindRabbit2>(parent, EventID.Mission_Mio_Find_Rabbit_2);
            walk._eventBeach = Hidden(walk.transform, "Beach");
            Add<SpriteRenderer>(walk._eventBeach.transform, "BeachBG");
            walk._timelyRefreshes = new GameObject[0];
            walk.Data.BG = Hidden(walk.transform, "BG");

            // The found event's stages are separate hidden objects in this order: beach, lure,
            // peek, come-out, hug, then the room scene with its own background and music.
            var found = SceneEvent<MioFindRabbit3>(parent, EventID.Mission_Mio_Find_Rabbit_3);
            found._eventBeach = Hidden(found.transform, "Beach");
            found._eventBeachBG = Hidden(found.transform, "BeachBG");
            found._lurePlayer = Hidden(found.transform, "LurePlayer");
            found._peekRabbit = Hidden(found.transform, "PeekRabbit");
            found._comeOutRabbit = Hidden(found.transform, "ComeOutRabbit");
            found._hugRabbitPlayer = Hidden(found.transform, "HugRabbitPlayer");
            found._eventMioRoom = Hidden(found.transform, "MioRoom");
            found._eventMioRoomBG = Hidden(found.transform, "MioRoomBG");
            // This clip is a named placeholder with no audio data.
            found._mioRoomBGM = new AudioClip { name = "MioRoom" };
            found._timelyRefreshes = new GameObject[0];

            var bugEnd = SceneEvent<MioKitchenBugEnd>(parent, EventID.Mission_Mio_Kitchen_Bug_End);
            bugEnd._eventKitchen = Hidden(bugEnd.transform, "Kitchen");
            bugEnd._smileMio = Hidden(bugEnd.transform, "SmileMio");
            bugEnd._relaxedMio = Hidden(bugEnd.transform, "RelaxedMio");
            bugEnd._timelyRefreshes = new GameObject[0];
        }

        /// <summary>
        /// Builds the home spot as an inactive outdoor spot with a single room keyed MioRoom. Its
        /// player is driven by a LeadBehaviorKit with its own indicator.
        /// </summary>
        static MioHome MioHome(Transform spots)
        {
            var home = OutdoorSpot<MioHome>(spots, SpotID.MioHome);
            home._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(home.transform, "Wall") };
            home._leadBehaviorKit = Add<LeadBehaviorKit>(home.transform, "Player");
            home._leadBehaviorKit.DefaultIndicator = Go(home._leadBehaviorKit.transform, "Indicator");

            var room = Add<MioHomeMioRoom>(home.transform, "MioRoom");
            room._sectorID = SectorID.Main;
            room._setPoints = new SerializedDictionary<MioHomeMioRoom.SetPointID, Transform>();
            // Each SetPointID value gets a child named after it. Only the TownSetPoint is turned
            // into a MovePoint.
            foreach (MioHomeMioRoom.SetPointID id in System.Enum.GetValues(typeof(MioHomeMioRoom.SetPointID)))
                room._setPoints[id] = Go(room.transform, id.ToString()).transform;
            room._setPoints[MioHomeMioRoom.SetPointID.TownSetPoint].gameObject.AddComponent<MovePoint>();
            room._fadeRenderers = new List<SpriteRenderer> { Add<SpriteRenderer>(room.transform, "Floor") };
            // The background and the only fade renderer are the same Floor sprite.
            room._background = room._fadeRenderers[0];
            // The room name label starts empty.
            room._roomName = Label(room.transform, "RoomName", "").gameObject;
            room._spotRootPC = Go(room.transform, "Root").transform;
            room.mioRoomL2D = Go(room.transform, "MioFigure");
            // The floor entry point sits two units below the room's origin.
            room._floorEnterPoint = new Vector3(0f, -2f, 0f);
            room._townMovePoint = Add<MovePoint>(room.transform, "TownMovePoint");
            room._townMovePoint._spriteRenderer = room._townMovePoint.gameObject.AddComponent<SpriteRenderer>();
            // The memo redirects the MainSector direction to the integer value of RoomID.MioRoom.
            room._townMovePoint._memo = new SectorRedirectionMemo { _sectorRedirections = { { MoveDirection.MainSector, (int)RoomID.MioRoom } } };
            // The town arrow is also registered as the room's MainSector move point, so both
            // fields hold the same object.
            room._movePoints[MoveDirection.MainSector] = room._townMovePoint;

            var house = Add<RabbitHouse>(room.transform, "RabbitHouse");
            house._spine = Add<SkeletonAnimation>(house.transform, "Spine");
            // Only the rabbit house is a spot object; the rabbit is not in this list.
            room._spotObjects = new List<SpotObject> { house };

            var rabbit = Add<Obmelia.PlayScene.MioHome.MioRoom.Rabbit.Rabbit>(room.transform, "Rabbit");
            rabbit._spine = Add<SkeletonAnimation>(rabbit.transform, "Spine");
            rabbit._devil = Go(rabbit.transform, "Devil");
            // The animator and the SkeletonGraphic both go on the Devil child, not on the rabbit
            // itself.
            rabbit.devilAnimator = rabbit._devil.AddComponent<Animator>();
            rabbit._devil.AddComponent<SkeletonGraphic>();

            home._rooms = new SerializedDictionary<RoomID, MioHomeRoom> { { RoomID.MioRoom, room } };
            return home;
        }
    }
}
