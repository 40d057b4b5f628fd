using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia
{
    // The language the texts are read in (kept by LocalizeManager)
    public static class LanguageController
    {
        public static Language CurrentLanguage
        {
            get => LocalizeManager.CurrentLanguage;
            set
            {
                LocalizeManager.CurrentLanguage = value;
                // the scenario engine reads its cells in the same language (CustomLanguageManager)
                Utage.StringGridSheet.Language = value.ToString();
            }
        }
    }

    // Loads the resources of a language; false if the game has none for it
    public static class ResourceLoadController
    {
        public static async UniTask<bool> LanguageChange(Language language)
        {
            if (!LocalizeManager.LanguageFolderNames.ContainsKey(language)) return false;
            await LocalizeManager.LoadLocalizeData(language);
            return true;
        }
    }

    // Re-applies the texts of every localizable object of the loaded scenes
    public static class LocalizedText
    {
        public static void AllLanguageChange(Language language) => LocalizeManager.ApplyLocalizeData().Forget();
    }
}
