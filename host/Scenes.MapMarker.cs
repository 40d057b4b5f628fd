using Obmelia.PlayScene;
using UnityEngine;

namespace Obmelia.Host
{
    // The town map's spot markers (one file, so every spot builder can add its marker)
    public static partial class Scenes
    {
        // A spot's marker on the town map: its sprites by time of day (locked / normal / highlighted), name bubble and alarm dot
        internal static MapSpot MapMarker(MapUIManager manager, Transform map, SpotID spotID)
        {
            var marker = spotID == SpotID.LightHouse ? Add<LightHouseMapSpot>(map, spotID.ToString())
                : spotID == SpotID.Hotel ? Add<HotelMapSpot>(map, spotID.ToString()) : Add<MapSpot>(map, spotID.ToString());
            marker._targetSpot = spotID;
            marker._spriteRenderer = marker.gameObject.AddComponent<SpriteRenderer>();
            marker._swapSpriteRenderer = Add<SpriteRenderer>(marker.transform, "Swap");
            marker._collider = marker.gameObject.AddComponent<BoxCollider2D>();
            marker._normalSprites = new(); marker._highlightSprites = new(); marker._lockSprites = new();
            for (var time = TimeID.None; time <= TimeID.Night; time++)
            {
                marker._normalSprites[time] = new Sprite { name = $"{spotID}{time}" };
                marker._highlightSprites[time] = new Sprite { name = $"{spotID}{time}Highlight" };
                marker._lockSprites[time] = new Sprite { name = $"{spotID}{time}Locked" };
            }
            marker._bubble = Add<InteractBubble>(marker.transform, "Bubble");
            marker._nameText = marker._bubble._text = Label(marker._bubble.transform, "Name", spotID.ToString());
            marker._nameKey = $"SPOT_{spotID}";
            marker._alert = Go(marker.transform, "Alert");
            marker._alert.SetActive(false);
            manager._spotMarkers[spotID] = marker;
            return marker;
        }
    }
}
