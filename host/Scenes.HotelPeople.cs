/*
 * Adds the hotel's staff to a play scene that already holds its lobby and boss room. It puts two
 * front-man objects under the lobby and the boss under the boss room, and gives each a sprite
 * renderer. Each is registered as a spot object of its sector.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel;
using Obmelia.PlayScene.Hotel.BossRoom;
using Obmelia.PlayScene.Hotel.BossRoom.HotelBoss;
using Obmelia.PlayScene.Hotel.Lobby;
using UnityEngine;

namespace Obmelia.Host
{
    // The hotel's people: the front man at the lobby's counter and his mental-breakdown look beside him (no code chooses
    // one), and the boss in his room.
    public static partial class Scenes
    {
        static void HotelPeople(PlayParts parts)
        {
            var lobby = parts.Root.GetComponentInChildren<HotelLobby>(true);
            var bossRoom = parts.Root.GetComponentInChildren<HotelBossRoom>(true);
            // Both sectors are looked up before anything is created, so a missing one leaves the
            // scene without any of these people.
            if (lobby == null || bossRoom == null) return;

            var frontMan = Add<HotelFrontMan>(lobby.transform, "FrontMan");
            frontMan._bubble = Go(frontMan.transform, "Bubble");
            frontMan.gameObject.AddComponent<SpriteRenderer>();
            var brokenFrontMan = Add<MentalBreakDownHotelFrontMan>(lobby.transform, "MentalBreakDownFrontMan");
            brokenFrontMan._bubble = Go(brokenFrontMan.transform, "Bubble");
            brokenFrontMan.gameObject.AddComponent<SpriteRenderer>();
            lobby._spotObjects.AddRange(new SpotObject[] { frontMan, brokenFrontMan });

            var boss = Add<HotelBoss>(bossRoom.transform, "Boss");
            boss.gameObject.AddComponent<SpriteRenderer>();
            bossRoom._spotObjects.Add(boss);
            // Only the two front men join the manager list; the boss is registered only as a spot
            // object of the boss room.
            parts.Manager._managers.AddRange(new MonoBehaviour[] { frontMan, brokenFrontMan });
        }
    }
}
