using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;

namespace SheetNames
{
    // What the mission list and the mission manager ask of a mission
    public interface IMission
    {
        Sprite TabIcon { get; }
        RewardSlotData[] Rewards { get; }
        bool CanSet { get; }
        MissionSummaryData SummaryData { get; }
        bool Activate();
        bool Deactivate();
        void UpdateSummaryData();
        UniTask Play();
        UniTask<bool> Complete();
    }
}

namespace GPM.View
{
    public static class ViewHelper
    {
        // A short notice on the play screen; it goes away when the protocols (e.g. a delay) end
        public static async UniTask TryOpenToast(string titleText, string messageText, List<UniTask> removeProtocols = null)
        {
            // With no title only the message shows, else the title and the message on two lines;
            // with no CommonUIManager nothing shows, but the protocols are still awaited.
            CommonUIManager.Instance?.ShowNotice(string.IsNullOrEmpty(titleText) ? messageText : $"{titleText}\n{messageText}");
            // With no protocols it returns right after showing.
            if (removeProtocols != null) await UniTask.WhenAll(removeProtocols);
        }
    }
}

namespace Obmelia.PlayScene.Mission
{
    // Missions kept out of the mission list (story steps)
    public interface INoShowInMissionUI { }
    public interface ITreasureMission { }
    public interface IHeroineMission
    {
        CharacterID CharacterID { get; }
        int IncreaseFavor { get; }
    }
    public interface INeedFishMission
    {
        List<NeedFishData> NeedFishDatas { get; }
    }

    public static class TextDatabase
    {
        /// <summary>
        /// The enum name is the localisation key.
        /// </summary>
        public static string GetText(TextID textID) => LocalizeManager.LocalizeText(textID.ToString());
        public static string GetText(string key) => LocalizeManager.LocalizeText(key);
    }

    public enum IconID { Tab_Mission_Heroine_Icon, Tab_Mission_Treasure_Icon }

    public enum HalfID { Mio_HalfBody_Main_Smile }

    public class CharacterPattern
    {
        public int PatternID;
        public CharacterPatternID Prefab;
    }

    public static class AssetExtensions
    {
        /// <summary>
        /// The path is relative to a Resources folder, without extension; Unity gives null when
        /// nothing is there.
        /// </summary>
        public static T LoadAsset<T>(this string path) where T : Object => Resources.Load<T>(path);
    }

    public static class LoadingData
    {
        /// <summary>
        /// Icons are found by the IconID name under Images/Icon.
        /// </summary>
        public static Sprite GetCommonIcon(IconID iconID) => Resources.Load<Sprite>($"Images/Icon/{iconID}");

        // the half-body picture key (character@emotion) of the mission panel
        public static string GetCommonImage(HalfID halfID) => halfID.ToString();

        // A character's patterns: 0 is the normal one, then the patterns named after the character
        public static List<CharacterPattern> GetCharacterPattern(CharacterID characterID) =>
            new[] { CharacterPatternID.Normal }
                .Concat(System.Enum.GetValues(typeof(CharacterPatternID)).Cast<CharacterPatternID>().Where(p => p.ToString().StartsWith(characterID.ToString())))
                .Select((p, i) => new CharacterPattern { PatternID = i, Prefab = p }).ToList();
    }

    public abstract partial class MissionBase
    {
        /// <summary>
        /// A new model is built from the table on every read.
        /// </summary>
        public MissionModel MissionInfo => _id.GetModel();

        public const string Prefab_Path = "Prefabs/HalfBody/";

        /// <summary>
        /// Any state past None counts as activated.
        /// </summary>
        public bool HasActivated => MissionManager.GetState(_id) != MissionState.None;
        public bool IsFinished => MissionManager.Instance.HasFinished(_id);
        public bool MissionClear => IsFinished;

        // The mission's goal is met: a heroine mission raises her favour by its amount
        public void CompleteMission()
        {
            if (this is IHeroineMission heroine)
            {
                // With a character manager the favour goes through it; without one the stored
                // character data is changed directly.
                if (CharacterManager.Instance != null) CharacterManager.Instance.IncreaseFavor(heroine.CharacterID, heroine.IncreaseFavor);
                else
                {
                    var dto = DataRepositoryManager.Instance.GetCharacterData(heroine.CharacterID);
                    dto.Favor += heroine.IncreaseFavor;
                    DataRepositoryManager.Instance.UpdateCharacterData(dto);
                }
            }
            // Every mission is marked Completed, heroine or not, after its favour is given.
            MissionManager.Instance.SetMissionState(_id, MissionState.Completed);
        }

        // A mission that keeps its summary in a _summaryData field starts with the summary of its table entry
        public void EnsureSummary()
        {
            // GetField with a name finds only public fields, so a private _summaryData is left as
            // it is.
            var field = GetType().GetField("_summaryData");
            // It is filled only when empty, so a summary set earlier is kept.
            if (field != null && field.FieldType == typeof(MissionSummaryData) && field.GetValue(this) == null)
                field.SetValue(this, new MissionSummaryData($"Mission.{_id}"));
        }
    }

    // A mission's row of the mission table, seen from the mission classes
    public class MissionModel
    {
        public MissionID ID;
        public Sprite TabIcon;
        public string MissionDirectionText;
    }

    public static class MissionIDExtensions
    {
        public static MissionModel GetModel(this MissionID id)
        {
            // A missing row leaves the icon null instead of throwing.
            DataManager.Mission.TableDict.TryGetValue(id, out var row);
            return new MissionModel { ID = id, TabIcon = row?.Icon, MissionDirectionText = LocalizeManager.LocalizeText($"Mission.{id}.Direction") };
        }
    }

    // The steps every mission goes through; state changes are saved in the mission data
    public static class MissionFlow
    {
        public static UniTask Play(MissionID id)
        {
            // Only None or Activated move to Running, so a running or finished mission keeps its
            // state.
            if (MissionManager.GetState(id) is MissionState.None or MissionState.Activated)
                MissionManager.Instance.SetMissionState(id, MissionState.Running);
            // The state change happens at once; there is nothing to await.
            return UniTask.CompletedTask;
        }
    }
}

namespace Obmelia.PlayScene
{
    public enum MissionConditionKind { Normal, Done }

    public class MissionCondition
    {
        public string Condition;
        public MissionConditionKind _kind;

        public MissionCondition(string condition, bool isDone)
        {
            Condition = condition;
            _kind = isDone ? MissionConditionKind.Done : MissionConditionKind.Normal;
        }

        public string GetConditionText() => Condition;
        public MissionConditionKind GetKind() => _kind;
    }

    // A reward line of the mission panel
    public class MissionReward
    {
        public RewardSlotData Data;
        public MissionReward(RewardSlotData data) => Data = data;
    }

    // What the mission panel shows: name, summary, conditions (from the progress data) and rewards
    public partial class MissionSummaryData
    {
        public string SummaryText;
        public Sprite ImageSprite;
        public string HalfBody;
        public CharacterID CharacterID;
        public int IncreaseFavor;
        public MissionType _kind;
        /// <summary>
        /// Never null: empty by default, and the full constructor turns a null into an empty array.
        /// </summary>
        public RewardSlotData[] RewardData = System.Array.Empty<RewardSlotData>();

        // Summary and detail lines of the missions that fill their panel themselves
        public string Summary { get => SummaryText; set => SummaryText = value; }
        public string Detail;
        public string SubDetail;

        /// <summary>
        /// Name and summary both start null.
        /// </summary>
        public MissionSummaryData() : this(null) { }

        public MissionSummaryData(string summaryText)
        {
            // Name and summary start as the same text; GetName localises Name and falls back to
            // the summary.
            Name = summaryText;
            SummaryText = summaryText;
            ProgressDatas = new List<MissionProgressData>();
        }

        public MissionSummaryData(string halfBody, string name, CharacterID characterID, int increaseFavor, RewardSlotData[] rewards, float favorRate = 0f)
            : this(name)
        {
            HalfBody = halfBody;
            CharacterID = characterID;
            IncreaseFavor = increaseFavor;
            RewardData = rewards ?? System.Array.Empty<RewardSlotData>();
        }

        public string Title => Name;

        public string GetName() => LocalizeManager.LocalizeText(Name ?? SummaryText);

        /// <summary>
        /// A new list on every read, ordered by Priority; a null ProgressDatas gives an empty list.
        /// </summary>
        public List<MissionCondition> _conditions =>
            (ProgressDatas ?? new List<MissionProgressData>()).OrderBy(p => p.Priority).Select(p => new MissionCondition(p.Text, p.IsDone)).ToList();

        /// <summary>
        /// A new list on every read, one line per reward slot.
        /// </summary>
        public List<MissionReward> _rewards => RewardData.Select(r => new MissionReward(r)).ToList();

        /// <summary>
        /// Returns the array itself, so changes made to it show in this summary.
        /// </summary>
        public RewardSlotData[] GetRewards() => RewardData;
    }
}
