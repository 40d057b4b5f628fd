/*
 * Holds the mission table, event and affinity checks for the heroine code, plays a heroine's line
 * through the dialogue window, wires a yes/no popup, and runs the events waiting in a heroine's
 * event bubble. DialogueCommon fills in the speaker before the window opens and fires the line's
 * trigger after it closes. HighlightType keeps event IDs but counts only those that EventManager
 * still reports as activated. Once none are left, it hides the bubble and removes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public static partial class Managers
    {
        public class GameMissionService
        {
            /// <summary>
            /// Starts with a single entry, keyed by (character, step number). Any other pair gives
            /// null from GetItemByCharacterIDAndMissionStepCount.
            /// </summary>
            public readonly GameMissionTable GameMissionDTO = new()
            {
                { (CharacterID.Mio, 1), new GameMissionStep { GameMissionStepID = GameMissionStepID.MioMissionStep1_1, GameMissionStepType = GameMissionStepType.Play } },
            };

            public GameMissionStep CurrentGameMissionStep { get; set; } = new();
        }

        public static GameMissionService GameMission { get; } = new();

        public partial class EventService
        {
            // true when the event's completion is as expected
            public bool EventConditionCheck(EventID eventID, bool completed) =>
                (PlayManager.PlayData.EventData.Find(e => e.EventID == eventID)?.EventState == EventState.Complete) == completed;
        }

        public partial class PlayerCharacters
        {
            public HeroineGrades Character1Data { get; } = new();
            public HeroineGrades Character2Data { get; } = new();
        }

        public class HeroineGrades
        {
            /// <summary>
            /// Each read builds a new HeroineGrade, which reads the play data again whenever its
            /// grade is asked for.
            /// </summary>
            public HeroineGrade AsamiData => new(CharacterID.Asami);
            public HeroineGrade MioData => new(CharacterID.Mio);
            public HeroineGrade TakaneData => new(CharacterID.Takane);
        }

        public readonly struct HeroineGrade
        {
            public readonly CharacterID CharacterID;
            public HeroineGrade(CharacterID characterID) => CharacterID = characterID;

            public AffinityGradeType AffinityGrade
            {
                get
                {
                    var data = PlayManager.PlayData.HeroineData.Characters.LookUp(CharacterID);
                    // A missing heroine, or a limit of zero or less, gives None, which also keeps
                    // the division below from dividing by zero.
                    if (data == null || data.FavorLimit <= 0) return AffinityGradeType.None;
                    // Favor times 4, divided by the limit with integer division, picks the grade.
                    // For example, favour 60 of 100 gives 240 / 100 = 2, which is LikingX. Favour
                    // at or above the limit clamps to 4, LoveX, and a negative result clamps to
                    // None.
                    return (AffinityGradeType)Mathf.Clamp(data.Favor * 4 / data.FavorLimit, 0, 4);
                }
            }
        }
    }

    // Plays a heroine's line through the heroine dialogue window
    public class DialogueCommon : MonoBehaviour
    {
        public async UniTask HandleResult(DialogueData data, CharacterID characterID)
        {
            if (data == null) return;
            if (CommonUIManager.Instance == null)
            {
                Debug.LogWarning($"{characterID}: {data.Text} (no dialogue window)");
                return;
            }
            // The line object is changed in place: it gets the heroine's ID, and a blank Talker
            // gets her name.
            data.CharacterID = characterID;
            if (string.IsNullOrEmpty(data.Talker)) data.Talker = characterID.CharacterName(true);
            await CommonUIManager.Instance.StartHeroineDialogue(data);
            // The trigger fires only after the dialogue window's task has finished.
            data.TriggerDialogue();
        }
    }

    // Yes / No popup of a heroine interaction (slap or kiss)
    public class InteractionSelectPopup : MonoBehaviour
    {
        [SerializeField] public Button _yesButton;
        [SerializeField] public Button _noButton;

        public void Init(Action onYes, Func<UniTask> onNo)
        {
            // Listeners are cleared first, so a popup set up again with Init runs only the latest
            // callbacks, and runs them once.
            _yesButton.onClick.RemoveAllListeners();
            _noButton.onClick.RemoveAllListeners();
            // Each button hides the popup before it runs its callback. The no callback's task is
            // started and not awaited.
            _yesButton.onClick.AddListener(() => { gameObject.SetActive(false); onYes?.Invoke(); });
            _noButton.onClick.AddListener(() => { gameObject.SetActive(false); onNo?.Invoke().Forget(); });
        }
    }

    // What waits in a heroine's event bubble: her events (a couple event, her stories) that are activated; clicking her
    // plays the first, one at a time (while one plays, her click starts no other)
    public class HighlightType : MonoBehaviour
    {
        [SerializeField] public List<EventID> _candidates = new();
        public bool _playing;

        /// <summary>
        /// The list is filtered on every read, so an event deactivated elsewhere is neither counted
        /// nor played.
        /// </summary>
        List<EventID> Waiting => _candidates.Where(EventManager.Instance.IsActivated).ToList();

        public int CandidateLength => Waiting.Count;

        public async UniTask HandleResultCouple()
        {
            var waiting = Waiting;
            if (waiting.Count == 0 || _playing) return;
            _playing = true;
            // _playing stays true while the event is awaited, so a second call during it returns
            // at once.
            await EventManager.Instance.PlayEvent(waiting[0]);
            _playing = false;
            // Waiting is read again here, so an event activated during the play keeps the bubble.
            // Only an empty list hides the bubble and destroys this holder.
            if (Waiting.Count > 0) return;
            GetComponentInParent<CharacterBubble>(true).HideEventBubble();
            Destroy(gameObject);
        }
    }

}

namespace Obmelia.Localize
{
    public static class LocalizeAsset
    {
        /// <summary>
        /// A new line is built on each read, so a caller that edits it changes no shared object.
        /// </summary>
        public static PlayScene.DialogueData FixTV_StartLoseDialogue =>
            new(CharacterID.Takane.CharacterName(true), LocalizeManager.LocalizeText("Dialogue.FixTV_StartLose")) { CharacterID = CharacterID.Takane };
    }
}
