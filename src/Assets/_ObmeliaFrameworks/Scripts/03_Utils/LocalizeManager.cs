using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia
{
    public static class LocalizeManager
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

        public static async UniTask Init() => await UniTask.CompletedTask;

        public static string GetLocalizeDataColumnName(Language language) => default;

        public static string GetLocalizeFolderPath(Language language) => default;

        public static string GetLocalizeFileName(Language language, string fileName) => default;

        public static async UniTask LoadLocalizeData(Language language) => await UniTask.CompletedTask;

        public static async UniTask ApplyLanguage(Language language) => await UniTask.CompletedTask;

        public static async UniTask ApplyLocalizeData() => await UniTask.CompletedTask;

        public static string LocalizeText(string key) => key;
    }
}
