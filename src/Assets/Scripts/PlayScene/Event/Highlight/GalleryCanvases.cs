using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The gallery's windows step aside while an event replays in it
    public static class GalleryCanvases
    {
        public static void Hide() => SetVisible(false);

        public static void Show() => SetVisible(true);

        static void SetVisible(bool visible)
        {
            foreach (var ui in Object.FindObjectsOfType<GalleryUI>(true)) ui.gameObject.SetActive(visible);
        }
    }
}
