/*
 * Provides static access to the platform layer, which is chosen when the class is first used. The
 * static constructor builds one IPlatform from RuntimePlatformMode.Mode, with any unlisted mode
 * using DummyPlatform. It then derives the achievement and save-file views of that platform by
 * interface casts, and the other methods forward to those three references. Achievement calls
 * still work when the platform has no achievements, doing nothing or returning default. Connect,
 * Disconnect, Save and Load call through directly and need the platform to support them.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using Obmelia.Platform;
using static Obmelia.RuntimePlatformMode;

namespace Obmelia
{
    /// <summary>
    /// 各プラットフォームを管理するクラス
    /// 各プラットフォームの機能はIPlatformの継承クラスで実現
    /// </summary>
    public static class PlatformConnector
    {
        /// <summary>
        /// プラットフォームのインスタンス
        /// </summary>
        public static IPlatform _platform;

        /// <summary>
        /// プラットフォーム実績のインスタンス
        /// </summary>
        public static IPlatformAchievement _platformAchievement;

        /// <summary>
        /// プラットフォーム保存処理を行う
        /// </summary>
        public static IPlatformSaveFileRepository _platformSaveFileRepository;
        
        /// <summary>
        /// 静的コンストラクタ
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static PlatformConnector()
        {
            // どのプラットフォームでビルドされているか
            _platform = Mode switch
            {
                Dummy => new DummyPlatform(),
                Steam => new SteamPlatform(),
                ComipoPolygon => new ComipoPolygonPlatform(),
                _ => new DummyPlatform()
            };
            // An as cast yields null when the platform does not implement that interface.
            _platformAchievement = _platform as IPlatformAchievement;
            _platformSaveFileRepository = _platform as IPlatformSaveFileRepository;
        }
        
        /// <summary>
        /// プラットフォームにログイン
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static async UniTask Connect()
        {
            // Awaits the platform's own login; DummyPlatform completes immediately.
            await _platform.Connect();
        }

        /// <summary>
        /// プラットフォームからログアウト
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Disconnect()
        {
            _platform.Disconnect();
        }

        /// <summary>
        /// 加算達成の実績を達成状況を更新
        /// </summary>
        /// <param name="name">達成状況を更新する実績</param>
        /// <param name="value">更新する達成状況の値</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void AddAchievementValue<T>(string name, T value)
        {
            // The null-conditional call means that without achievement support this does nothing.
            _platformAchievement?.AddAchievementValue(name, value);
        }

        /// <summary>
        /// 実績の達成状況の値の設定
        /// </summary>
        /// <param name="name">達成状況を設定する実績</param>
        /// <param name="value">設定する達成状況の値</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void SetAchievementValue<T>(string name, T value)
        {
            _platformAchievement?.SetAchievementValue(name, value);
        }

        /// <summary>
        /// 実績の達成状況の値を取得
        /// </summary>
        /// <param name="name">達成状況を取得したい実績名</param>
        /// <returns>
        /// 指定した実績の達成状況の値
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetAchievementValue<T>(string name)
        {
            // Without achievement support this returns default(T), for example 0 for int, false
            // for bool or null for string.
            return _platformAchievement != null ? _platformAchievement.GetAchievementValue<T>(name) : default;
        }

        /// <summary>
        /// 指定した実績を解除する
        /// </summary>
        /// <param name="name">実績の名称</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void UnlockAchievement(string name)
        {
            _platformAchievement?.UnlockAchievement(name);
        }

        /// <summary>
        /// 実績表示の際に表示名称を指定して実績を解除する
        /// </summary>
        /// <param name="name">実績の名称</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void EarnAchievement(string name)
        {
            _platformAchievement?.EarnAchievement(name);
        }

        /// <summary>
        /// ゲーム内実績の値をすべてリセットする
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ResetAllAchievementValue()
        {
            _platformAchievement?.ResetAllAchievement();
        }

        /// <summary>
        /// セーブデータを保存する
        /// </summary>
        /// <param name="fileName">保存先を指定する</param>
        /// <param name="contents">保存する内容</param>
        /// <returns>
        /// 保存の成否
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool Save(string fileName, string contents)
        {
            // Calls the repository directly, so the selected platform must implement
            // IPlatformSaveFileRepository; otherwise a NullReferenceException is thrown.
            return _platformSaveFileRepository.Save(fileName, contents);
        }

        /// <summary>
        /// セーブデータを読み込む
        /// </summary>
        /// <param name="fileName">読み込みたいパスの指定</param>
        /// <returns>
        /// セーブデータの中身
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string Load(string fileName)
        {
            // Returns whatever the repository returns; DummyPlatform gives an empty string for a
            // missing file.
            return _platformSaveFileRepository.Load(fileName);
        }
    }
}
