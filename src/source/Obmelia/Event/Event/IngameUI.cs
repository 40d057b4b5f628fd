using UnityEngine;

namespace GPM.PlayScene.Event
{
    // The in-game overlay an event hides while it plays
    public class IngameUI : MonoBehaviour
    {
    }
}
