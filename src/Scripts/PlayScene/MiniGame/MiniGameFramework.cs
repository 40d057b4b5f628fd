using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene
{
    // What the manager sees of a mini-game: its point (MiniGameID), its name, its reservation and the fail signal.
    public interface IMiniGame
    {
        void Init();
        MiniGameID GetMiniGamePoint();
        string GetMiniGameName();
        bool IsReserve { get; set; }
        UniTask Fail();
    }

    public interface IMiniGameFailLogic
    {
        void ResetState();
        void StartCheckFail();
        void EndCheckFail();
    }

    // Finds the mini-game classes of the game (UnityEditor.TypeCache in the editor).
    public static class TypeCache
    {
        public static List<Type> GetTypesDerivedFrom<T>() =>
            typeof(T).Assembly.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract).ToList();
    }

    public static class MiniGameExtensions
    {
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) =>
            dictionary != null && dictionary.TryGetValue(key, out var value) ? value : default;

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source.ToList()) action(item);
        }

        // Applies the action to the target (when there is one)
        public static void Do<T>(this T target, Action<T> action) where T : class
        {
            if (target != null) action(target);
        }

        public static string GetLocalization(this string key) => LocalizeManager.LocalizeText(key);

        // The enum name without its digits (e.g. Mission01 -> Mission), or as is
        public static string ToStringNonAlpha(this Enum value, bool keepDigits) =>
            keepDigits ? value.ToString() : new string(value.ToString().Where(c => !char.IsDigit(c)).ToArray()) is var s && s.Length > 0 ? s : value.ToString();
    }
}

namespace GPM.UserData
{
    public static class GameObjectExtension
    {
        // The object of exactly that type, active or not (a mini-game waits hidden until it is played)
        public static Object FindAnyObjectByType(Type type) =>
            Object.FindObjectsByType<MonoBehaviour>(UnityEngine.FindObjectsInactive.Include, UnityEngine.FindObjectsSortMode.None).FirstOrDefault(o => o.GetType() == type);
    }

    // Multipliers of the house work, raised by skills (buff percent values)
    public class ParameterManager
    {
        public static ParameterManager Instance { get; } = new();

        public int HouseWorkTimeBuffPercent;
        public int HouseWorkCountBuffPercent;

        public float HouseWorkMiniGameTimeMul => 1f + HouseWorkTimeBuffPercent / 100f;
        public float HouseWorkMiniGameCountMul => 1f + HouseWorkCountBuffPercent / 100f;
    }

    // A speech bubble over the player with a short comment (e.g. the missions in progress)
    public class CharacterStateComment : MonoBehaviour
    {
        public static CharacterStateComment _instance;
        [SerializeField] public GameObject _bubble;
        [SerializeField] public Text _text;
        public int _showID;

        public static CharacterStateComment Instance => _instance != null ? _instance : _instance = FindAnyObjectByType<CharacterStateComment>(UnityEngine.FindObjectsInactive.Include);

        public void ShowCommentBubble(int characterIndex, Obmelia.PlayScene.CharacterState state, string text, float seconds)
        {
            _text.text = text;
            _bubble.SetActive(true);
            var id = ++_showID;
            if (seconds > 0) UniTask.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(() => { if (id == _showID) _bubble.SetActive(false); }).Forget();
        }

        public void Hide() => _bubble.SetActive(false);
    }
}

namespace Obmelia.PlayScene.MiniGame
{
    public enum MiniGameType
    {
        Normal, AssemblePuzzle, Bed, CleanBed, CleanBed_Asami, CleanTable_CarrierCase, EnterPassword, ExterminationBug, ExterminationInsect,
        ExterminationPotInsect, FillTubeAir, FixBulb, FixElevator, FixTV, HangFrame, KitchenTable, LivingRoom, Player_Room_Bed, RefillBean,
        RefillCapsule, RefillWaterPurifier, RepairDoll, RunDishWasher, RunWasher, SecondChildren, SpaceShip, StaffRoom, Table,
        TurnOffHotelBurner, TurnOffStove, UFO, Warehouse, WashingDish, WateringPlant, WiFiConnect,
    }

    public enum SEID { SE_MGW_ANSWER_OK0, WAVE_MGW_ANSWER_NG }

    public enum AudioHandler { Play }

    // Groups of mini-games whose clears are counted together
    public enum MiniGameIDs { A2_0 }

    // Marks mini-games cleared in the save data and counts the clears of each group
    public static class SaveMiniGameHandler
    {
        public static readonly Dictionary<MiniGameIDs, int> AchievedNum = new();

        public static void Save<TGroup, TID>(TGroup group, TID id, Action<bool> onSaved) where TID : Enum
        {
            var datas = DataManager.Instance.UserData.MiniGameDatas;
            var miniGameID = (MiniGameID)(object)id;
            if (!datas.TryGetValue(miniGameID, out var dto)) datas[miniGameID] = dto = new MiniGameDTO { id = miniGameID };
            dto.IsComplete = true;
            onSaved?.Invoke(dto.IsComplete);
        }

        public static void IncrementAchievedNum(MiniGameIDs group) => AchievedNum[group] = GetAchievedNum(group) + 1;

        public static int GetAchievedNum(MiniGameIDs group) => AchievedNum.TryGetValue(group, out var n) ? n : 0;
    }

    // Ends the mini-game being played as cleared (games that finish by themselves, e.g. the password)
    public static class MiniGameHandler
    {
        public static void ExitMiniGame() => State.Current?.ClearMiniGame();
    }
}
