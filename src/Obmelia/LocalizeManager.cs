/*
 * Loads a flat key-to-text table for one language from a JSON file under StreamingAssets and
 * answers lookups, falling back to the key itself. Init fills the display names and loads
 * CurrentLanguage. ApplyLanguage sets CurrentLanguage, reloads the table and then pushes the texts
 * to every ILocalizable behaviour in the loaded scenes. The table is static and shared by
 * LocalizeText, the Service object and the label helper. SaveLocalize stores the chosen language
 * in PlayerPrefs.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Obmelia
{
    public class LocalizeManager : MonoBehaviourSingleton<LocalizeManager>
    {
        public static readonly string LocalizeDataPath = Application.streamingAssetsPath + "/Localize/";
        public static readonly Dictionary<Language, string> LanguageFolderNames = new()
        {
            { Language.KR, "Kor" },
            { Language.EN, "Eng" },
            { Language.JP, "Jpn" }
        };

        public const string LocalizeLabel = "LocalizeData";

        public static Dictionary<string, string> _localizeDatas;
        public static Dictionary<Language, string> _languageNames;
        public static bool _isLocalizeDataLoaded = false;

        public static IReadOnlyDictionary<Language, string> LanguageNames => _languageNames;

        public static async UniTask Init()
        {
            _languageNames = new() { { Language.Japanese, "日本語" }, { Language.English, "English" }, { Language.Korean, "한국어" } };
            await LoadLocalizeData(CurrentLanguage);
        }

        public static string GetLocalizeDataColumnName(Language language) => LanguageFolderNames[language];

        /// <summary>
        /// Only languages listed in LanguageFolderNames have a folder, and the indexer throws for
        /// any other.
        /// </summary>
        public static string GetLocalizeFolderPath(Language language) => LocalizeDataPath + LanguageFolderNames[language] + "/";

        /// <summary>
        /// Example: Language.KR with LocalizeLabel gives
        /// &lt;streamingAssetsPath&gt;/Localize/Kor/LocalizeData.json.
        /// </summary>
        public static string GetLocalizeFileName(Language language, string fileName) => GetLocalizeFolderPath(language) + fileName + ".json";

        // Localize/<language folder>/LocalizeData.json holds { "key": "text" }; keys without a text show as they are
        public static async UniTask LoadLocalizeData(Language language)
        {
            var path = GetLocalizeFileName(language, LocalizeLabel);
            // A missing file leaves an empty table, so every lookup then returns its key. The read
            // itself is synchronous.
            _localizeDatas = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new();
            // The flag is set even when no file was found.
            _isLocalizeDataLoaded = true;
            await UniTask.CompletedTask;
        }

        public static async UniTask ApplyLanguage(Language language)
        {
            // Set before loading, so later reloads through Init or ApplyLocalizeTMP use the same
            // language.
            CurrentLanguage = language;
            await LoadLocalizeData(language);
            await ApplyLocalizeData();
        }

        // Every localizable behaviour of the loaded scenes takes the texts again
        public static async UniTask ApplyLocalizeData()
        {
            // Inactive objects are included, and each one is awaited before the next starts.
            foreach (var localizable in Object.FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None).OfType<ILocalizable>())
                await localizable.ApplyLocalizeData();
        }

        /// <summary>
        /// A null key, an unloaded table or an unknown key all return the key as given; for
        /// example, "menu_start" with no entry returns "menu_start".
        /// </summary>
        public static string LocalizeText(string key) => key != null && _localizeDatas != null && _localizeDatas.TryGetValue(key, out var text) ? text : key;

        public const string LanguagePrefsKey = "Language";

        public static Language CurrentLanguage = Language.Japanese;

        // Text lookup handed to the UI
        public sealed class Service
        {
            public string Get(string key) => LocalizeText(key);
        }

        public static readonly Service LocalizeService = new();

        // Reloads the current language's texts; the caller then sets its labels from them
        public UniTask ApplyLocalizeTMP() => LoadLocalizeData(CurrentLanguage);

        // The label shows the text of the key in the current language (the sheet only groups the keys)
        public UniTask ApplyLocalizeTMPLanguageKey(UnityEngine.UI.Text label, string sheet, string key)
        {
            // A null label is skipped.
            if (label != null) label.text = LocalizeText(key);
            return UniTask.CompletedTask;
        }

        // Keeps the chosen language for the next start
        public void SaveLocalize()
        {
            // The enum's integer value is stored, so a stored choice depends on the order of the
            // Language values.
            PlayerPrefs.SetInt(LanguagePrefsKey, (int)CurrentLanguage);
            PlayerPrefs.Save();
        }
    }
}
