using System.Collections.Generic;

namespace Obmelia
{
    public static class Constants
    {
        public const string PathToRes_MiniGameImage = "Images/MiniGame";

        // Build index of the scene the beach spot stands in (the play scene)
        public static class Scenes
        {
            public static int BEACH_SCENE_INDEX => global::Obmelia.PlayScene.SpotManager.Instance != null && global::Obmelia.PlayScene.SpotManager.Instance._spots.TryGetValue(SpotID.Beach, out var beach) ? beach.gameObject.scene.buildIndex : -2;
        }

        // Scene names, as SceneManager knows them
        public enum SceneIndex
        {
            TITLE_SCENE,
            MAIN_SCENE,
            GALLERY_SCENE,
            SCENARIO_SCENE,
            NARRATION_SCENE,
        }

        // Gallery scenario label -> the event it replays
        public static readonly Dictionary<string, EventID> GalleryDicSetting = new()
        {
            { "GALLERY_EVENT", EventID.None },
        };
    }
}
