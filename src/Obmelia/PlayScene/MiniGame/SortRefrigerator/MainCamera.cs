using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SortRefrigerator
{
    /// <summary>
    /// StartDrag uses this to place the drag point over the picked thing.
    /// </summary>
    public static class MainCamera
    {
        // The UI element's point in the root (world) space, where a drag ghost is placed
        public static Vector3 WorldPointToRootSpace(RectTransform rectTransform) => rectTransform.position;
    }
}
