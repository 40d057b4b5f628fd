/*
 * Presents a date by writing into the Text fields of one DateSceneUI: the place name, the heroine
 * with her emotion, the speaker and line, and a picture name, plus a yes/no popup. A date runs as
 * InitStory, which registers it as the UI's current date and clears the result, then its steps,
 * then EndStory, which closes the scene, records success, raises favor and unregisters it. Without
 * its own story, a date's steps are PlayDefault: open the scene, pay its gold, play its lines,
 * close. The static helpers for steps, pictures, music and credits all act on that UI and current
 * date. Every line waits on a flag set by a button listener registered in Init.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Date;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// What DateManager keeps per DateID: the texts and checks for asking, and the story steps it
    /// runs in turn.
    /// </summary>
    public interface IDate
    {
        DateID ID { get; }
        CharacterID DateCharacter { get; }
        string AskDateMessage { get; }
        bool CanPlay { get; }
        string CannotPlayReason { get; }
        List<DialogueData> DialogueDatas { get; }
        bool Activate();
        bool Deactivate();
        void ApplyPlayData();
        void ResetSubject();
        UniTask InitStory();
        UniTask Play();
        UniTask EndStory();
        UniTask<bool> Complete();
    }
}

namespace Obmelia.PlayScene.Date
{
    /// <summary>
    /// ChangeCharacter writes it as text next to the character's name.
    /// </summary>
    public enum DialogueEmotion
    {
        Normal_1, Normal_2, Normal_3, Happy, Angry, Cry, Embarrassed, CloseEyes,
    }

    // Keys of the localize table used by the dates
    public enum LocalizationID
    {
        /// <summary>
        /// InstanceManager.GetText uses the member's name as the localize key.
        /// </summary>
        PLAYER_NAME, ASAMI_NAME, MIO_NAME,
        DATE_ASAMI_02, DATE_ASAMI_03, DATE_ASAMI_04, DATE_ASAMI_05, DATE_ASAMI_06, DATE_ASAMI_07, DATE_ASAMI_08, DATE_ASAMI_09, DATE_ASAMI_10,
        DATE_ASAMI_11, DATE_ASAMI_12, DATE_ASAMI_13, DATE_ASAMI_14, DATE_ASAMI_15, DATE_ASAMI_16, DATE_ASAMI_17, DATE_ASAMI_18, DATE_ASAMI_19, DATE_ASAMI_20,
        DATE_ASAMI_21, DATE_ASAMI_22, DATE_ASAMI_23, DATE_ASAMI_24, DATE_ASAMI_25, DATE_ASAMI_26, DATE_ASAMI_27, DATE_ASAMI_28, DATE_ASAMI_29,
        DATE_MIO_02, DATE_MIO_03, DATE_MIO_04, DATE_MIO_05, DATE_MIO_06, DATE_MIO_07, DATE_MIO_08, DATE_MIO_09, DATE_MIO_10,
        DATE_MIO_11, DATE_MIO_12, DATE_MIO_13, DATE_MIO_14, DATE_MIO_15, DATE_MIO_16, DATE_MIO_17, DATE_MIO_18, DATE_MIO_19, DATE_MIO_20,
        DATE_MIO_21, DATE_MIO_22, DATE_MIO_23, DATE_MIO_24, DATE_MIO_25, DATE_MIO_26, DATE_MIO_27, DATE_MIO_28, DATE_MIO_29,
    }

    // How the last date ended
    public static class GameInstance
    {
        public enum DateType { None, Success, Fail }

        /// <summary>
        /// Static, so it outlives the date; InitStory and ResetSubject set None, and EndStory turns
        /// None into Success while leaving any other result.
        /// </summary>
        public static DateType DateResult;
    }

    // The date scene over the play scene: the place, the heroine, the talk lines (clicked through), pictures and the credits.
    // It also holds the ask popup of a date.
    public class DateSceneUI : MonoBehaviourSingleton<DateSceneUI>, IInitializable
    {
        /// <summary>
        /// _panel is the date scene shown by Say and StartCharacterDate; the Text fields stand for
        /// place, heroine, speaker, line and picture.
        /// </summary>
        [SerializeField] public GameObject _panel;
        [SerializeField] public Text _backgroundText;
        [SerializeField] public Text _characterText;
        [SerializeField] public Text _nameText;
        [SerializeField] public Text _dialogText;
        [SerializeField] public Button _nextButton;
        [SerializeField] public Text _pictureText;
        /// <summary>
        /// The ask popup, shown only while Ask waits for an answer.
        /// </summary>
        [SerializeField] public GameObject _askPanel;
        [SerializeField] public Text _askText;
        [SerializeField] public Button _yesButton;
        [SerializeField] public Button _noButton;

        /// <summary>
        /// Set by InitStory and cleared by EndStory; InstanceManager's steps act on it and do
        /// nothing while it is null.
        /// </summary>
        public MonoBehaviourDateBase _currentDate;
        /// <summary>
        /// Set by the next button; Say resets it before each wait.
        /// </summary>
        public bool _next;
        /// <summary>
        /// Null while a question is open; the yes and no buttons set it.
        /// </summary>
        public bool? _answer;

        /// <summary>
        /// Must run before Say or Ask, since only these listeners set the flags their waits poll;
        /// both panels start hidden.
        /// </summary>
        public void Init()
        {
            _nextButton.onClick.AddListener(() => _next = true);
            _yesButton.onClick.AddListener(() => _answer = true);
            _noButton.onClick.AddListener(() => _answer = false);
            _panel.SetActive(false);
            _askPanel.SetActive(false);
        }

        // Shows a line and waits for the player to click on
        public async UniTask Say(string name, string text)
        {
            _panel.SetActive(true);
            _nameText.text = name;
            _dialogText.text = text;
            _next = false;
            // this == null turns true once the component is destroyed, so the wait ends instead of
            // polling forever.
            await UniTask.WaitUntil(() => _next || this == null);
        }

        public async UniTask<bool> Ask(string message)
        {
            _askText.text = message;
            // Cleared before showing, so an answer from an earlier question is not reused.
            _answer = null;
            _askPanel.SetActive(true);
            await UniTask.WaitUntil(() => _answer.HasValue || this == null);
            _askPanel.SetActive(false);
            // A UI destroyed while waiting leaves the answer null, which counts as no.
            return _answer == true;
        }
    }

    // The talk lines of the dates that read them by name
    public static class DialogueCreater
    {
        public class SheetInfo
        {
            public string InfoName = "Date";
        }

        public static readonly SheetInfo DATA = new();

        /// <summary>
        /// Each sheet lists speaker and line in order; a sheet ending in End holds the closing
        /// line.
        /// </summary>
        public static readonly Dictionary<string, (CharacterID who, string text)[]> Sheets = new()
        {
            ["MioPasta"] = new[]
            {
                (CharacterID.Mio, "今日はパスタのお店に行きましょう。"),
                (CharacterID.Player, "秋山がパスタ好きとは知らなかったな。"),
                (CharacterID.Mio, "実は、このお店のパスタを全部記録しているんです。"),
                (CharacterID.Player, "え！秋山、これ歴史資料にしてるのか！？\nパスタを...？"),
                (CharacterID.Mio, "はい。大事な資料です。"),
            },
            ["MioPastaEnd"] = new[] { (CharacterID.Mio, "また一緒に来てくれますか？") },
            ["TakaneMart"] = new[]
            {
                (CharacterID.Takane, "街は人が多いですね。"),
                (CharacterID.Player, "はぐれないように手をつなごうか。"),
                (CharacterID.Takane, "……はい。"),
            },
            ["TakaneMartEnd"] = new[] { (CharacterID.Takane, "今日はありがとうございました。") },
            ["TakaneBeachWalk"] = new[]
            {
                (CharacterID.Takane, "海の風が気持ちいいです。"),
                (CharacterID.Player, "少し歩こうか。"),
            },
            ["TakaneBeachWalkEnd"] = new[] { (CharacterID.Takane, "また海に来ましょうね。") },
        };

        /// <summary>
        /// An unknown sheet name gives an empty list. Player lines take the account's user name as
        /// speaker and others the ID's name, so a three-line sheet yields three DialogueData with
        /// IsPlayerTalk true only for the player's lines.
        /// </summary>
        public static List<DialogueData> GetDialogueData(string sheetName)
        {
            var datas = new List<DialogueData>();
            if (Sheets.TryGetValue(sheetName, out var lines))
                foreach (var (who, text) in lines)
                    datas.Add(new DialogueData(who == CharacterID.Player ? DataManager.Account.UserName : who.ToString(), text)
                        { CharacterID = who, IsPlayerTalk = who == CharacterID.Player });
            return datas;
        }
    }

    public static class PlayDateScene
    {
        // Opens the date scene at a place with its music; the durations are the fades (seconds)
        public static async UniTask StartCharacterDate(SceneID sceneID, AudioClip bgm, float volume, float fadeIn, float wait = 0f)
        {
            var ui = DateSceneUI.Instance;
            ui._panel.SetActive(true);
            ui._backgroundText.text = sceneID.ToString();
            ui._characterText.text = "";
            // The music is started without being awaited; a null clip or a missing SoundManager
            // plays none.
            if (bgm != null && SoundManager.Instance != null) SoundManager.Instance.PlayBGM(bgm).Forget();
            // Waits the fade plus the extra time: fadeIn 1.5 and wait 0 give a 1500 ms delay.
            await UniTask.Delay((int)((fadeIn + wait) * 1000));
        }

        public static void EndCharacterDate()
        {
            var ui = DateSceneUI.Instance;
            // A missing instance is skipped; otherwise any picture left by Pictures.FadeIn is
            // cleared with the scene.
            if (ui == null) return;
            ui._panel.SetActive(false);
            ui._pictureText.text = "";
        }
    }

    // The gold paid (negative) or earned on a date, shown as it changes
    public static class MoneyManager
    {
        public static async UniTask<bool> PlayAddAnimAsync(int amount)
        {
            // A negative amount is a payment: -300 calls UseCost(Gold, 300), and whether it went
            // through is returned after the 300 ms shown for the change.
            bool done = amount >= 0 ? CostManager.Instance.GainCost(CostID.Gold, amount) : CostManager.Instance.UseCost(CostID.Gold, -amount);
            await UniTask.Delay(300);
            return done;
        }
    }

    public static class CharacterSpineManager
    {
        public static UniTask ChangeCharacter(CharacterPosition position, CharacterID characterID, int skin, DialogueEmotion emotion)
        {
            // Player and None lines leave the last heroine text in place.
            if (characterID != CharacterID.Player && characterID != CharacterID.None)
                DateSceneUI.Instance._characterText.text = $"{characterID} ({emotion}) {position}";
            return UniTask.CompletedTask;
        }
    }

    public static class DialogController
    {
        /// <summary>
        /// Each call waits for the player's click, because it goes through Say.
        /// </summary>
        public static UniTask SetDialogData(ContentID contentID, string name, string dialog) => DateSceneUI.Instance.Say(name, dialog);

        // The closing lines (if any), then the date scene closes
        public static async UniTask PlayEndSentence(List<DialogueData> datas, ContentID contentID = default)
        {
            // Null skips straight to closing the scene.
            if (datas != null)
                foreach (var data in datas)
                    await DateSceneUI.Instance.Say(data.Name, data.Dialog);
            PlayDateScene.EndCharacterDate();
        }
    }

    // The save data of the dates: how often each was played
    public static class SaveDataDateInfo
    {
        /// <summary>
        /// Raises the played count that DateManager.AskDate orders by, which moves this date back
        /// in that order; a missing record is skipped.
        /// </summary>
        public static UniTask Set_Date(DateID dateID)
        {
            var dto = DataRepositoryManager.Instance.GetDateData(dateID);
            if (dto != null)
            {
                dto.DoCount++;
                DataRepositoryManager.Instance.UpdateDateData(dto);
            }
            return UniTask.CompletedTask;
        }
    }

    // The generic date (used by the dates without their own story) and the steps every date shares
    public abstract partial class MonoBehaviourDateBase
    {
        public DateID ID => DateID;
        public string AskDateMessage => AskPopupMessage;
        /// <summary>
        /// Dates without an override meet on the street with no music, and a null Bgm makes
        /// StartCharacterDate skip the music.
        /// </summary>
        public virtual SceneID Place => SceneID.Street;
        public virtual AudioClip Bgm => null;
        public bool _isActivated;

        /// <summary>
        /// Applying play data marks the date as not activated.
        /// </summary>
        public void ApplyPlayData() => _isActivated = false;

        public void ResetSubject() => GameInstance.DateResult = GameInstance.DateType.None;

        /// <summary>
        /// Must run before the story steps: it makes this the date InstanceManager acts on and
        /// clears the last result.
        /// </summary>
        public UniTask InitStory()
        {
            DateSceneUI.Instance._currentDate = this;
            GameInstance.DateResult = GameInstance.DateType.None;
            return UniTask.CompletedTask;
        }

        // The heroine likes the player more after the date
        public UniTask EndStory()
        {
            PlayDateScene.EndCharacterDate();
            if (GameInstance.DateResult == GameInstance.DateType.None) GameInstance.DateResult = GameInstance.DateType.Success;
            // The favor rise is skipped when no CharacterManager exists.
            if (CharacterManager.Instance != null) CharacterManager.Instance.IncreaseFavor(DateCharacter, IncreaseFavor);
            // Once unregistered, InstanceManager's steps stop acting on this date.
            DateSceneUI.Instance._currentDate = null;
            return UniTask.CompletedTask;
        }

        /// <summary>
        /// Lines play in order, each after its character is shown at Center_Back; Dialog is a
        /// localize key, and each line waits for a click.
        /// </summary>
        public async UniTask PlayDialogue()
        {
            foreach (var data in DialogueDatas)
            {
                await CharacterSpineManager.ChangeCharacter(CharacterPosition.Center_Back, data.Character, 0, data.Emotion);
                await DialogController.SetDialogData(ContentID.Select_Adventure, data.Name, LocalizeManager.LocalizeText(data.Dialog));
            }
        }

        /// <summary>
        /// Runs in this order: open the scene over a 1.5 s fade, pay NeedGold, play the lines, then
        /// close the scene with no closing lines.
        /// </summary>
        public async UniTask PlayDefault()
        {
            await PlayDateScene.StartCharacterDate(Place, Bgm, 30, 1.5f);
            await MoneyManager.PlayAddAnimAsync(-NeedGold);
            await PlayDialogue();
            await DialogController.PlayEndSentence(null);
        }
    }
}

namespace Obmelia
{
    // The steps of the talk dates (the current date of the date scene)
    public static class InstanceManager
    {
        /// <summary>
        /// Null outside the span from InitStory to EndStory.
        /// </summary>
        static MonoBehaviourDateBase Current => DateSceneUI.Instance._currentDate;

        /// <summary>
        /// The member's name is the key, so PLAYER_NAME looks up "PLAYER_NAME".
        /// </summary>
        public static string GetText(LocalizationID id) => LocalizeManager.LocalizeText(id.ToString());

        public static UniTask StartDiscussion() => Current != null ? Current.PlayDialogue() : UniTask.CompletedTask;

        // The paid steps: the date's price is paid once, at the step the date has
        public static UniTask Spay() => Pay();
        /// <summary>
        /// Each call pays the full NeedGold again.
        /// </summary>
        public static UniTask BeforeHand() => Pay();
        public static UniTask BuyBook() => Pay();
        public static UniTask BuyBoard() => Pay();

        static async UniTask Pay()
        {
            // Nothing is paid when no date is current.
            if (Current != null) await MoneyManager.PlayAddAnimAsync(-Current.NeedGold);
        }
    }
}

namespace Obmelia.PlayEffect
{
    using Obmelia.PlayScene.Date;

    public enum CommonPicturesID
    {
        BlackScreen, MemoryCam, MemoryCamShutter,
    }

    // Full-screen pictures over the date scene; the time is in milliseconds
    public static class Pictures
    {
        /// <summary>
        /// Shows the picture at once, then waits the given milliseconds.
        /// </summary>
        public static async UniTask FadeIn(CommonPicturesID id, int milliseconds)
        {
            DateSceneUI.Instance._pictureText.text = id.ToString();
            await UniTask.Delay(milliseconds);
        }

        public static async UniTask FadeOut(CommonPicturesID id, int milliseconds)
        {
            await UniTask.Delay(milliseconds);
            var text = DateSceneUI.Instance._pictureText;
            // Cleared only while the same picture still shows, so a different picture faded in
            // meanwhile is kept.
            if (text.text == id.ToString()) text.text = "";
        }
    }
}

namespace Obmelia.Audio
{
    using Obmelia.PlayScene;

    // Date music by clip name (Resources/Sound/BGM)
    public static class BackGroundMusic
    {
        public static async UniTask Play(string clipName)
        {
            // Loaded by path under Resources, so the clip name is appended to "Sound/BGM/".
            var clip = Resources.Load<AudioClip>("Sound/BGM/" + clipName);
            if (SoundManager.Instance != null) await SoundManager.Instance.PlayBGM(clip);
        }

        /// <summary>
        /// Waits first, then stops the BGM channel; nothing stops when no SoundManager exists.
        /// </summary>
        public static async UniTask Stop(int milliseconds)
        {
            await UniTask.Delay(milliseconds);
            if (SoundManager.Instance != null) SoundManager.Instance.Stop(SoundType.BGM);
        }
    }

    public static class SceneController
    {
        /// <summary>
        /// Only writes the place name into the background text.
        /// </summary>
        public static UniTask LoadAsset_Background(SceneID sceneID)
        {
            DateSceneUI.Instance._backgroundText.text = sceneID.ToString();
            return UniTask.CompletedTask;
        }
    }

    // The staff roll at the end of a story date
    public static class Credit
    {
        /// <summary>
        /// Holds the staff roll for 3000 ms, then clears the picture text, so any picture shown
        /// before is gone too.
        /// </summary>
        public static async UniTask Play()
        {
            DateSceneUI.Instance._pictureText.text = "Staff Roll";
            await UniTask.Delay(3000);
            DateSceneUI.Instance._pictureText.text = "";
        }
    }
}
