using System.Collections.Generic;

namespace Obmelia
{
    public static class Constants
    {
        public const string PathToRes_MiniGameImage = "Images/MiniGame";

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
