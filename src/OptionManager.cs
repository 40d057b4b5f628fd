/*
 * Holds the game's option values in static fields and keeps the running game in step with them.
 * LoadOptionSetting reads each value back from ES3 storage, with defaults, and pushes it out
 * through the property setters and the Change and Apply methods. Those methods forward volume to
 * SoundController, language to ResourceLoadController, LanguageController and LocalizedText, and
 * screen mode to UnityEngine.Screen. SaveOptionSetting writes the same keys back. Each per-type
 * volume is kept unscaled in SoundVolumes and multiplied by masterVolume only when sent to
 * SoundController, so a master change re-sends every stored type.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia
{
    /// <summary>
    /// オプションの設定値
    /// </summary>
    public static class OptionManager
    {
        /// <summary>
        /// 言語
        /// </summary>
        public static Language Language
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => language;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => language = value;
        }

        /// <summary>
        /// マスターボリューム
        /// </summary>
        public static float MasterVolume
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => masterVolume;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                masterVolume = value;
                // Re-sends every stored per-type volume so the new master takes effect at once. At
                // startup LoadOptionSetting sets the master before any volume is stored, so this
                // loop runs zero times there.
                foreach (var soundVolume in SoundVolumes)
                {
                    ApplySoundVolume(soundVolume.Key, soundVolume.Value);
                }
            }
        }

        /// <summary>
        /// 画面表示設定
        /// </summary>
        public static ScreenMode ScreenMode
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => screenMode;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                screenMode = value;
                // Setting the property switches the display immediately, unlike SetScreenMode,
                // which only stores the value.
                ApplyScreenMode(screenMode);
            }
        }

        /// <summary>
        /// モザイク表示
        /// </summary>
        public static bool ShowMosaic
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => showMosaic;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => showMosaic = value;
        }
        
        /// <summary>
        /// The backing fields are public, so code that writes them directly skips the side effects
        /// the property setters add.
        /// </summary>
        public static Language language;
        public static float masterVolume;
        public static ScreenMode screenMode;
        public static bool showMosaic;

        /// <summary>
        /// サウンドの音量
        /// </summary>
        public static readonly Dictionary<SoundType, float> SoundVolumes = new();

        /// <summary>
        /// 言語種類保存キー
        /// </summary>
        public const string ES3LanguageKey = "Language";

        /// <summary>
        /// サウンド音量保存キー
        /// </summary>
        public static readonly Dictionary<SoundType, string> ES3SoundVolumeKeys = new();

        /// <summary>
        /// 画面表示保存キー
        /// </summary>
        public const string ES3ScreenModeKey = "ScreenMode";

        /// <summary>
        /// モザイク保存キー
        /// </summary>
        public const string ES3MosaicKey = "Mosaic";

        /// <summary>
        /// 指定のサウンドタイプ音量取得
        /// </summary>
        /// <param name="soundType">サウンドタイプ</param>
        /// <returns>
        /// 指定のサウンドの適応音量
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float SoundVolume(SoundType soundType)
        {
            // Gives the effective volume: Se stored as 0.25 with masterVolume 0.5 gives 0.125. The
            // dictionary indexer throws KeyNotFoundException for a type that ChangeSoundVolume has
            // not stored yet.
            return SoundVolumes[soundType] * masterVolume;
        }
        
        /// <summary>
        /// オプションの設定を読み込み適応
        /// </summary>
        /// <remarks>起動時一度だけ呼び出すことを想定</remarks>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async UniTask LoadOptionSetting()
        {
            // キー設定 (kept in PlayerPrefs by KeyboardMouseController)
            InputController.Init();

            // 総音量の適応
            MasterVolume = ES3.Load(nameof(MasterVolume), 0.5f);

            // 言語の初期化適応
            Language = LoadLanguage();
            // Language is assigned first and then applied, because ChangeLanguage itself never
            // writes the Language field.
            await ChangeLanguage(Language);
            
            // 音量設定初期化Dictionary
            ES3SoundVolumeKeys[SoundType.Bgm] = nameof(SoundType.Bgm);
            // These key names are the same strings used by the ES3.Load calls below, so
            // SaveOptionSetting writes each volume under the key it is read from.
            ES3SoundVolumeKeys[SoundType.Se] = nameof(SoundType.Se);
            ES3SoundVolumeKeys[SoundType.Voice] = nameof(SoundType.Voice);
            
            // 音量の初期化適応
            ChangeSoundVolume(SoundType.Bgm, ES3.Load(nameof(SoundType.Bgm), 0.5f));
            // Defaults when nothing is stored are Bgm 0.5, Se 0.25 and Voice 0.5. Each call stores
            // the raw value and applies it scaled by the master volume loaded above, which is why
            // the master is loaded first.
            ChangeSoundVolume(SoundType.Se, ES3.Load(nameof(SoundType.Se), 0.25f));
            ChangeSoundVolume(SoundType.Voice, ES3.Load(nameof(SoundType.Voice), 0.5f));
            
            // 画面表示初期化適応
            ScreenMode = ES3.Load(ES3ScreenModeKey, screenMode);
            
            // モザイク表示設定適応
            ShowMosaic = ES3.Load(nameof(ShowMosaic), false);
        }

        // Keeps the options for the next start (read back by LoadOptionSetting)
        public static void SaveOptionSetting()
        {
            // Language is stored as its enum name string, which LoadLanguage parses back. The
            // remaining keys mirror those read in LoadOptionSetting.
            ES3.Save(ES3LanguageKey, language.ToString());
            ES3.Save(nameof(MasterVolume), masterVolume);
            // Only types that have both a save key and a stored volume are written, so calling
            // this before LoadOptionSetting writes no volumes.
            foreach (var pair in ES3SoundVolumeKeys)
                if (SoundVolumes.TryGetValue(pair.Key, out var volume)) ES3.Save(pair.Value, volume);
            ES3.Save(ES3ScreenModeKey, screenMode);
            ES3.Save(nameof(ShowMosaic), showMosaic);
        }

        /// <summary>
        /// 言語の読み込み
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Language LoadLanguage()
        {
            // A stored name that Enum.TryParse cannot read is treated like a missing key and falls
            // through to the system language.
            if (ES3.KeyExists(ES3LanguageKey))
            {
                if (global::System.Enum.TryParse(ES3.Load<string>(ES3LanguageKey), out Language language))
                {
                    return language;
                }
            }

            // 端末にシステム言語が適応されているか
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Japanese:
                    return Language.Japanese;
                case SystemLanguage.English:
                    return Language.English;
                // Any system language other than Japanese or English maps to Japanese.
                default:
                    return Language.Japanese;
            }
        }
        
        /// <summary>
        /// オプション内容をの適応
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ApplyOption()
        {
            // The language change is started without awaiting, so the sound and screen steps below
            // run before it finishes. The three indexers need LoadOptionSetting to have stored
            // every sound type first.
            ChangeLanguage(language).Forget();
            ApplySoundVolume(SoundType.Bgm, SoundVolumes[SoundType.Bgm]);
            ApplySoundVolume(SoundType.Se, SoundVolumes[SoundType.Se]);
            ApplySoundVolume(SoundType.Voice, SoundVolumes[SoundType.Voice]);
            ApplyScreenMode(screenMode);
        }

        /// <summary>
        /// 言語を変更
        /// </summary>
        /// <param name="language">言語の種類</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async UniTask ChangeLanguage(Language language)
        {
            // Controller state and on-screen texts switch only when ResourceLoadController reports
            // success; on false nothing changes.
            if (await ResourceLoadController.LanguageChange(language))
            {
                LanguageController.CurrentLanguage = language;
                LocalizedText.AllLanguageChange(language);
            }
        }

        /// <summary>
        /// サウンドボリュームの変更（データ）
        /// </summary>
        /// <param name="soundType">サウンドタイプ</param>
        /// <param name="volume">適応音量</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ChangeSoundVolume(SoundType soundType, float volume)
        {
            // Stores the unscaled value so that a later master change can rescale it.
            SoundVolumes[soundType] = volume;
            SoundController.SetVolume(soundType, volume * masterVolume);
        }

        /// <summary>
        /// サウンドボリュームの適応
        /// </summary>
        /// <param name="soundType">サウンドタイプ</param>
        /// <param name="volume">適応音量</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ApplySoundVolume(SoundType soundType, float volume)
        {
            // Sends the scaled value without touching SoundVolumes.
            SoundController.SetVolume(soundType, volume * masterVolume);
        }

        /// <summary>
        /// 画面表示方法を設定（データ）
        /// </summary>
        /// <param name="screenMode">画面表示方法</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void SetScreenMode(ScreenMode screenMode)
        {
            // Only stores the value; the display changes when ApplyScreenMode or ApplyOption runs.
            OptionManager.screenMode = screenMode;
        }

        /// <summary>
        /// 画面表示の適応
        /// </summary>
        /// <param name="screenMode">画面表示方法</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ApplyScreenMode(ScreenMode screenMode)
        {
            // Values other than FullScreen and Window leave the display untouched.
            switch (screenMode)
            {
                case ScreenMode.FullScreen:
                    UnityEngine.Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
                    UnityEngine.Screen.fullScreen = true;
                    break;
                case ScreenMode.Window:
                    UnityEngine.Screen.fullScreenMode = FullScreenMode.Windowed;
                    UnityEngine.Screen.fullScreen = false;
                    break;
            }
        }

        /// <summary>
        /// モザイク表示設定
        /// </summary>
        /// <param name="showMosaic">モザイク表示するかの判定</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void SetMosaic(bool showMosaic)
        {
            // Has the same effect as assigning ShowMosaic; no other state changes.
            OptionManager.showMosaic = showMosaic;
        }
    }
}
