// Stand-in for Utage (commands): the command base class, the built-in commands and the custom command registry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Utage
{
    public enum AdvCommandWaitType { None, Wait, Async }

    public class ScenarioLabel
    {
        public string text;
    }

    public abstract class AdvCommand
    {
        public List<string> args = new List<string>();
        public StringGridRow RowData { get; private set; }
        public StringGridRow CommandArgs => RowData;
        public string Id => RowData?.Cells["Command"] ?? "";

        internal void Init(StringGridRow row)
        {
            RowData = row;
            args = new List<string>(row.Args);
        }

        public abstract void DoCommand(AdvEngine engine);
        public virtual bool Wait(AdvEngine engine) => false;

        public virtual void ParseCheck() => Debug.LogError($"Utage: wrong arguments ({args.Count}) for '{Id}' ({RowData})");

        public bool ParseLabelNameArgumentIfMatchToDefaultArg(ref ScenarioLabel label)
        {
            if (args.Count == 0 || args[0].Length == 0) return false;
            label ??= new ScenarioLabel();
            label.text = args[0].TrimStart('*');
            return true;
        }

        protected string Arg(int i) => i < args.Count ? args[i] : "";
        protected static float ParseFloat(string s, float defaultValue) =>
            float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
    }

    public delegate void CreateCustomCommandFromID(string id, StringGridRow row, AdvSettingDataManager dataManager, ref AdvCommand command);

    // Put next to the AdvEngine: OnBootInit runs at the engine's boot and registers parsers by command name.
    public class AdvCustomCommandManager : MonoBehaviour
    {
        internal static readonly Dictionary<string, CreateCustomCommandFromID> Parsers = new Dictionary<string, CreateCustomCommandFromID>(StringComparer.OrdinalIgnoreCase);
        readonly List<string> _ids = new List<string>();
        static AdvCustomCommandManager() => FrameLoop.Resetting += Parsers.Clear;

        public virtual void OnBootInit() { }
        public virtual void OnClear() { }
        public void OnDestroy() { foreach (var id in _ids.ToArray()) RemoveCustomParser(id); }

        public void AddCustomParser(string id, CreateCustomCommandFromID parser)
        {
            Parsers[id] = parser;
            if (!_ids.Contains(id)) _ids.Add(id);
        }

        public void RemoveCustomParser(string id)
        {
            if (_ids.Remove(id)) Parsers.Remove(id);
        }
    }

    // Text,<speaker>,<text>  (named cells: WindowType=, Text_<Language>=)
    public class AdvCommandText : AdvCommand
    {
        public override void DoCommand(AdvEngine engine)
        {
            string name = Arg(0);
            var lm = engine.LanguageManager;
            string text = engine.Param.Expand(lm ? lm.ParseCellLocalizedText(RowData, "Text") : RowData.Cells["Text"]);
            engine.Config.CharacterLabelTextField.Text = name;
            engine.UiManager.ShowText(RowData.Cells["WindowType"], name, text);
            engine.CharacterManager.Talk(name);
            engine.IsWaitInput = true;
        }

        public override bool Wait(AdvEngine engine) => engine.IsWaitInput;
    }

    // Jump,*Label[,condition]
    public class AdvCommandJump : AdvCommand
    {
        public override void DoCommand(AdvEngine engine)
        {
            if (Arg(1).Length == 0 || engine.Param.Evaluate(Arg(1))) engine.JumpTo(Arg(0));
        }
    }

    // Param,name=value[,name=value...]
    public class AdvCommandParam : AdvCommand
    {
        public override void DoCommand(AdvEngine engine)
        {
            foreach (var a in args)
            {
                int eq = a.IndexOf('=');
                if (eq > 0) engine.Param.SetParameter(a[..eq].Trim(), AdvParamManager.ParseValue(a[(eq + 1)..]));
                else Debug.LogError($"Utage: Param expects name=value ({RowData})");
            }
        }
    }

    // Wait,<seconds>
    public class AdvCommandWait : AdvCommand
    {
        float _end;
        public override void DoCommand(AdvEngine engine) => _end = Time.time + ParseFloat(Arg(0), 0);
        public override bool Wait(AdvEngine engine) => Time.time < _end;
    }

    // Bg,<name>
    public class AdvCommandBg : AdvCommand
    {
        public override void DoCommand(AdvEngine engine) => engine.PageCtrl.LoadBg(Arg(0));
    }

    // Character,<name>[,<object path>]  (the object is looked up under the engine, then in the scene)
    public class AdvCommandCharacter : AdvCommand
    {
        public override void DoCommand(AdvEngine engine)
        {
            string path = Arg(1).Length > 0 ? Arg(1) : Arg(0);
            var t = engine.transform.Find(path);
            engine.CharacterManager.Show(Arg(0), t ? t.gameObject : GameObject.Find(path));
        }
    }

    // CharacterOff,<name>
    public class AdvCommandCharacterOff : AdvCommand
    {
        public override void DoCommand(AdvEngine engine) => engine.CharacterManager.Hide(Arg(0));
    }

    // EndScenario
    public class AdvCommandEndScenario : AdvCommand
    {
        public override void DoCommand(AdvEngine engine) => engine.EndScenario();
    }

    // SendMessage,<method>[,<arg>]: calls the method on the engine's send-message target (argument: this command, or none)
    public class AdvCommandSendMessage : AdvCommand
    {
        public AdvEngine AdvEngine { get; private set; }
        public string Name { get; private set; }
        public string Argument { get; private set; }

        public override void DoCommand(AdvEngine engine)
        {
            AdvEngine = engine;
            bool byName = this is AdvCommandSendMessageByName;
            int o = byName ? 1 : 0;
            Name = Arg(o);
            Argument = Arg(o + 1);
            var target = byName ? GameObject.Find(Arg(0)) : engine.SendMessageTarget;
            if (!target) { Debug.LogError($"Utage: SendMessage target not found ({RowData})"); return; }
            bool sent = false;
            foreach (var c in target.GetComponents<MonoBehaviour>())
                foreach (var m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (m.Name != Name) continue;
                    var p = m.GetParameters();
                    if (p.Length == 0) m.Invoke(c, null);
                    else if (p.Length == 1 && p[0].ParameterType.IsInstanceOfType(this)) m.Invoke(c, new object[] { this });
                    else continue;
                    sent = true;
                    break;
                }
            if (!sent) Debug.LogWarning($"Utage: no receiver for '{Name}' on {target.name}");
        }
    }

    // SendMessageByName,<object name>,<method>[,<arg>]
    public class AdvCommandSendMessageByName : AdvCommandSendMessage { }

    // layer,<layer object>[,x=..][,y=..][,scale=..]
    public class AdvCustomCommandSetLayerSetting : AdvCommand
    {
        public override void DoCommand(AdvEngine engine)
        {
            var t = engine.transform.Find(Arg(0));
            if (!t) { var go = GameObject.Find(Arg(0)); t = go ? go.transform : null; }
            if (!t) { Debug.LogError($"Utage: layer '{Arg(0)}' not found ({RowData})"); return; }
            var c = RowData.Cells;
            var p = t.localPosition;
            t.localPosition = new Vector3(ParseFloat(c["x"], p.x), ParseFloat(c["y"], p.y), p.z);
            if (c.ContainsKey("scale")) t.localScale = Vector3.one * ParseFloat(c["scale"], 1);
        }
    }
}
