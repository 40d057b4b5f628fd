using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // Mio's first rabbit event (Mission_Mio_Find_Rabbit_1): it takes the player to the spawn point of the player's room
    // (Main/Spots/Home/PlayerRoom/PlayerRoom_SpawnPoint, found by name) and shows the player's card
    public static partial class Scenes
    {
        static void RabbitEvent(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            var room = parts.Root.GetComponentInChildren<Obmelia.PlayScene.Home.PlayerRoom.HomePlayerRoom>(true);
            if (events == null || room == null) return;
            var ev = StoryEvent<MioFindRabbit1>(events.EventParent, EventID.Mission_Mio_Find_Rabbit_1);
            if (ev == null) return;
            ev._eventPlayerRoom = Hidden(ev.transform, "PlayerRoom");
            ev.gameObject.SetActive(false);
            Go(room.transform, "PlayerRoom_SpawnPoint");
        }
    }
}
