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

            // The shore behind the beach where Haruko sends the player gathering: the beach's fishing sector (GameManager.ChangeScene)
            public const int FISHING_MIDDLE_BACK_SCENE_INDEX = 100;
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

        // Gallery scenario label -> the event it replays: the gallery names the events give (their GalleryName, or the
        // label they unlock with EnableGalleryScene); read anew each time, as EventID.Name() reads the loaded texts
        public static Dictionary<string, EventID> GalleryDicSetting => new()
        {
            { "GALLERY_EVENT", EventID.None },
            // EventBase.GalleryName: EventID.Name()
            { EventID.Mission_Treasure_Talk_About_Obmelia_Shrine.Name(), EventID.Mission_Treasure_Talk_About_Obmelia_Shrine },
            { EventID.Mission_Treasure_Meet_Haruko.Name(), EventID.Mission_Treasure_Meet_Haruko },
            { EventID.Mission_Treasure_Fix_Ema.Name(), EventID.Mission_Treasure_Fix_Ema },
            { EventID.DoBeachCleaning.Name(), EventID.DoBeachCleaning },
            { EventID.DoShrineCleaning.Name(), EventID.DoShrineCleaning },
            { EventID.DoLightHouseCleaning.Name(), EventID.DoLightHouseCleaning },
            { "마음을 담은 선물", EventID.StoryTakaneFavor100 },
            { "주공 선풍기 수리", EventID.StoryTakaneFanFix },
            { "01_Heroine7_LivingRoom", EventID.StoryTakaneFavor130 },
            { "03_Heroine7_Kitchen", EventID.StoryTakaneFavor160 },
            { "GALLERY_FAVOR_Takane_NAME", EventID.StoryTakaneYoga },
            { Obmelia.UI.String.StringHelper.GetReplacedEliaString("あさみ", "５", "１００"), EventID.StoryAsamiFavor100 },
            { Obmelia.UI.String.StringHelper.GetReplacedEliaString("あさみ", "５", "ビール"), EventID.StoryAsamiBeer },
            { Obmelia.PlayScene.Event.Texts.GalleryAsamiNap, EventID.EventAsamiNap },
            { Obmelia.PlayScene.Event.Texts.GalleryAsamiSearch, EventID.EventAsamiSearch },
            // Env.Save.GallerySave.SetGalleryFlag: the event's ID
            { nameof(EventID.TreasureEvent01_2), EventID.TreasureEvent01_2 },
        };
    }
}
