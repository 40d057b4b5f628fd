using System;
using Obmelia.PlayScene;
using UnityEngine;

namespace Obmelia
{
    // Small rules attached to the ID enums.
    public static class IDExtensions
    {
        #region CharacterID
        public static string GetCharacterName(this CharacterID id) => id.ToString();
        public static string GetCharacterString(this CharacterID id) => id.ToString();
        public static string GetIMname(this CharacterID id) => id.ToString();
        public static string CharacterName(this CharacterID id, bool localized) => localized ? LocalizeManager.LocalizeText($"CHARACTER_{id}") : id.ToString();

        // the dates a heroine may ask the player for (the scene's dates of hers, MonoBehaviourDateBase.DateCharacter; DateStart:
        // she asks when clicked), and the percent chance she wants one that day
        public static DateID DateID(this CharacterID id) => id switch
        {
            global::Obmelia.CharacterID.Asami => global::Obmelia.DateID.DateStart | global::Obmelia.DateID.AsamiCafe | global::Obmelia.DateID.AsamiRestaurant,
            global::Obmelia.CharacterID.Mio => global::Obmelia.DateID.DateStart | global::Obmelia.DateID.MioBookStore | global::Obmelia.DateID.MioGallery | global::Obmelia.DateID.MioPasta,
            global::Obmelia.CharacterID.Takane => global::Obmelia.DateID.DateStart | global::Obmelia.DateID.TakaneBeachWalk | global::Obmelia.DateID.TakaneMart | global::Obmelia.DateID.TakaneTheater,
            global::Obmelia.CharacterID.Arian => global::Obmelia.DateID.Arian,
            _ => global::Obmelia.DateID.None,
        };

        // no first-commit line gives this chance (CharacterManager.CalculateDate rolls it daily): kept at 30 %
        public static float DateProb(this CharacterID id) => id.DateID() == global::Obmelia.DateID.None ? 0f : 30f;

        // story-scene flag IDs of the favour stories (SaveManager.StorySceneFlag)
        public static int MakeFavorStorySceneFlagID(this CharacterID id) => 1000 + (int)id;
        public static int MakeFavorFullyChargedStorySceneFlagID(this CharacterID id) => 2000 + (int)id;
        #endregion

        public static CharacterID CharacterID(this SubHeroineID id) =>
            Enum.TryParse<CharacterID>(id.ToString(), out var characterID) ? characterID : global::Obmelia.CharacterID.None;

        #region ItemID
        public static string GetName(this ItemID id) => LocalizeManager.LocalizeText($"ITEM_{id}");
        public static Sprite GetSprite(this ItemID id) => Resources.Load<Sprite>($"Images/Item/{id}");
        #endregion

        public static string Name(this EventID id) => LocalizeManager.LocalizeText($"EVENT_{id}");

        // garbage comes up on the hook instead of a fish
        public static bool IsGarbageFish(this FishID id) => id is FishID.Boots or FishID.Can || id.ToString().StartsWith("Etc_");

        public static string GetName(this SectorID id) => LocalizeManager.LocalizeText($"SECTOR_{id}");

        public static int FromSetpointID(this SetPointID id) => (int)id;

        public static string GetTabIconString(this TabID id) => $"Tab_{id}";

        public static string CreateShiningObjectKey<TSector, TObject>(this SpotID spotID, TSector sectorID, TObject objectID) => $"Shining_{spotID}_{sectorID}_{objectID}";
        public static string CreateTreasureObjectKey<TSector, TObject>(this SpotID spotID, TSector sectorID, TObject objectID) => $"Treasure_{spotID}_{sectorID}_{objectID}";
    }
}
