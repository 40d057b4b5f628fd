using UnityEngine;

namespace Obmelia.PlayScene.Hotel.BossRoom
{
    // A boss room object that a brought-along heroine acts with
    public interface IBringSpotObject
    {
        GameObject Character { get; set; }
    }
}
