// Stand-in for Utage (AdvEngine): headless scenario engine walking the rows of a label, one row per frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utage
{
    public class AdvEngine : MonoBehaviour
    {
        [SerializeField] public AdvUguiManager uiManager;
        [SerializeField] public GameObject sendMessageTarget;
        [SerializeField] public LanguageManagerBase languageManager;

        public Action OnBoot;
        public event Action OnUpdated;
        public event Action OnEndScenario;

        public AdvUguiManager UiManager => uiManager;
        public AdvConfig Config { get; } = new AdvConfig();
        public AdvParamManager Param { get; } = new AdvParamManager();
        public AdvPageController PageCtrl { get; } = new AdvPageController();
        public AdvBootManager BootManager { get; } = new AdvBootManager();
        public AdvDataManager DataManager { get; } = new AdvDataManager();
        public AdvCharacterManager CharacterManager { get; } = new AdvCharacterManager();
        public AdvMessageWindowManager MessageWindowManager { get; } = new AdvMessageWindowManager();
        public AdvSystemSaveData SystemSaveData { get; } = new AdvSystemSaveData();
        public AdvScenarioData Scenario => AdvScenarioData.Shared;
        public GameObject SendMessageTarget => sendMessageTarget ? sendMessageTarget : gameObject;
        public LanguageManagerBase LanguageManager => languageManager ? languageManager : LanguageManagerBase.Instance;

        public bool IsWaitBootLoading => BootManager.IsBooting;
        public bool IsWaitBooting => BootManager.IsBooting;
        public bool IsLoaded => Scenario.Labels.Any();
        public bool IsPlaying { get; private set; }
        public bool IsEndScenario { get; private set; }
        public bool IsWaitInput { get; set; }
        public string CurrentLabel { get; private set; }
        public AdvCommand CurrentCommand { get; private set; }
        string _pendingLabel;
        int _row;

        public static AdvEngine FindInstance() => FindObjectOfType<AdvEngine>(true);

        // Host/tests: adds (or replaces) a scenario sheet in the format described in AdvScenarioData.
        public static void LoadScenario(string name, string text) => AdvScenarioData.Shared.Load(name, text);

        /// <summary>
        /// Boot completes inside the first Start call and loads no resources, whereas Utage's
        /// engine boots as a coroutine that loads its data over several frames.
        /// </summary>
        void Start()
        {
            if (!BootManager.IsBooting) return;
            if (BootManager.IsCanceled) { Debug.LogWarning("Utage: boot canceled"); return; }
            if (!uiManager) uiManager = GetComponentInChildren<AdvUguiManager>(true);
            if (!uiManager) uiManager = FindObjectOfType<AdvUguiManager>(true);
            if (!uiManager) uiManager = gameObject.AddComponent<AdvUguiManager>();
            MessageWindowManager.Engine = this;
            uiManager.Init(this);
            foreach (var kv in Scenario.ParamDefaults)
                if (Param.GetParameter(kv.Key) == null) Param.SetParameter(kv.Key, kv.Value);
            foreach (var m in GetComponentsInChildren<AdvCustomCommandManager>(true)) m.OnBootInit();
            BootManager.IsBooting = false;
            OnBoot?.Invoke();
        }

        void Update()
        {
            if (BootManager.IsBooting) return;
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)) Advance();
            if (_pendingLabel != null) { JumpTo(_pendingLabel); _pendingLabel = null; }
            if (IsPlaying) Step();
            OnUpdated?.Invoke();
        }

        // Starts the scenario at a label ("Label" or "*Label") from the next frame (after boot).
        public void JumpScenario(string label)
        {
            string name = Scenario.FindLabel(label);
            if (name == null) return;
            _pendingLabel = name;
            IsPlaying = true;
            IsEndScenario = false;
        }

        // The player's "next page" input: ends the wait of the text shown; false if nothing waited.
        public bool Advance()
        {
            if (!IsWaitInput) return false;
            IsWaitInput = false;
            CharacterManager.Talk(null);
            MessageWindowManager.OnPageClear.Invoke();
            return true;
        }

        public void EndScenario()
        {
            bool wasPlaying = IsPlaying;
            IsPlaying = false;
            IsEndScenario = true;
            IsWaitInput = false;
            CurrentCommand = null;
            _pendingLabel = null;
            CharacterManager.Talk(null);
            if (uiManager) uiManager.ClearTexts();
            if (wasPlaying) OnEndScenario?.Invoke();
        }

        internal void JumpTo(string label)
        {
            string name = Scenario.FindLabel(label);
            if (name == null) { EndScenario(); return; }
            CurrentLabel = name;
            CurrentCommand = null;
            _row = -1;
        }

        void Step()
        {
            if (CurrentCommand != null)
            {
                if (CurrentCommand.Wait(this)) return;
                CurrentCommand = null;
            }
            var rows = Scenario.GetRows(CurrentLabel);
            if (rows == null || ++_row >= rows.Count) { EndScenario(); return; }
            var cmd = CreateCommand(rows[_row]);
            if (cmd == null) return;
            CurrentCommand = cmd;
            try { cmd.DoCommand(this); }
            catch (Exception e) { Debug.LogException(e); if (CurrentCommand == cmd) CurrentCommand = null; }
        }

        AdvCommand CreateCommand(StringGridRow row)
        {
            string id = row.Cells["Command"];
            AdvCommand cmd = null;
            if (AdvCustomCommandManager.Parsers.TryGetValue(id, out var parser)) parser(id, row, DataManager.SettingDataManager, ref cmd);
            cmd ??= id.ToLowerInvariant() switch
            {
                "" or "text" => new AdvCommandText(),
                "jump" => new AdvCommandJump(),
                "param" => new AdvCommandParam(),
                "wait" => new AdvCommandWait(),
                "bg" => new AdvCommandBg(),
                "character" => new AdvCommandCharacter(),
                "characteroff" => new AdvCommandCharacterOff(),
                "sendmessage" => new AdvCommandSendMessage(),
                "sendmessagebyname" => new AdvCommandSendMessageByName(),
                "endscenario" => new AdvCommandEndScenario(),
                _ => null
            };
            if (cmd == null) Debug.LogError($"Utage: unknown command '{id}' ({row})");
            else cmd.Init(row);
            return cmd;
        }
    }

    public class AdvBootManager
    {
        public bool IsBooting { get; internal set; } = true;
        public bool IsCanceled { get; private set; }
        public void CancelBoot() { if (IsBooting) IsCanceled = true; }
    }

    public class AdvPageController
    {
        public event Action OnStartLoadBg;
        public string CurrentBg { get; private set; }
        internal void LoadBg(string name) { CurrentBg = name; OnStartLoadBg?.Invoke(); }
    }

    public class AdvTextField
    {
        public string Text = "";
        public int Number;
    }

    public class AdvConfig
    {
        public AdvTextField BubbleMessageIdTextField = new AdvTextField();
        public AdvTextField CharacterLabelTextField = new AdvTextField();
    }

    // Utage's system save: what stays across plays, here the gallery scenes seen; kept in a file of the player's data folder
    public class AdvSystemSaveData
    {
        public AdvGallerySaveData GalleryData => AdvGallerySaveData.Current;
    }

    public class AdvGallerySaveData
    {
        public static readonly AdvGallerySaveData Current = new AdvGallerySaveData();

        static string FilePath => System.IO.Path.Combine(Application.persistentDataPath, "utage_system_gallery.txt");

        static HashSet<string> Read() => System.IO.File.Exists(FilePath) ? new HashSet<string>(System.IO.File.ReadAllLines(FilePath)) : new HashSet<string>();

        public bool CheckSceneLabels(string label) => label != null && Read().Contains(label);

        public void SetSceneLabel(string label, bool seen)
        {
            var labels = Read();
            if (label == null || (seen ? !labels.Add(label) : !labels.Remove(label))) return;
            System.IO.File.WriteAllLines(FilePath, labels);
        }
    }

    public class AdvDataManager
    {
        public AdvSettingDataManager SettingDataManager { get; } = new AdvSettingDataManager();
    }

    public class AdvSettingDataManager
    {
        public AdvSceneGallerySetting Scenes => AdvScenarioData.Shared.Scenes;
    }

    public class AdvSceneGallerySetting
    {
        public List<AdvSceneGallerySettingData> List { get; } = new List<AdvSceneGallerySettingData>();
    }

    public class AdvSceneGallerySettingData
    {
        public string ScenarioLabel, Category, Title;
        // unlocked: the system save holds the scene's label
        public bool Enabled
        {
            get => AdvGallerySaveData.Current.CheckSceneLabels(ScenarioLabel);
            set => AdvGallerySaveData.Current.SetSceneLabel(ScenarioLabel, value);
        }
        internal string Sheet;
    }
}
