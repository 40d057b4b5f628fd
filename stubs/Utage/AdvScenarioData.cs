// Stand-in for Utage (scenario data, StringGrid rows, parameters): a plain text scenario format instead of Excel books.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Utage
{
    // Scenario text: one row a line; "*Label" starts a label; "#" or "//" lines are comments.
    // Cells are tab-separated if the line holds a tab, else comma-separated (a text row keeps commas in its text).
    // The first cell is the command ("" or "Text" = text row: Text,<speaker>,<text>); cells "key=value" are also named cells.
    // Rows before the first label are settings: "Param,name=value" (defaults), "SceneGallery,<label>,<category>[,<title>]", "Languages,<lang>,...".
    public class AdvScenarioData
    {
        public static readonly AdvScenarioData Shared = new AdvScenarioData();
        readonly Dictionary<string, Dictionary<string, List<StringGridRow>>> _sheets = new Dictionary<string, Dictionary<string, List<StringGridRow>>>();
        public Dictionary<string, object> ParamDefaults { get; } = new Dictionary<string, object>();
        public AdvSceneGallerySetting Scenes { get; } = new AdvSceneGallerySetting();
        public IEnumerable<string> Labels => _sheets.Values.SelectMany(s => s.Keys);

        public void Load(string sheet, string text)
        {
            var labels = _sheets[sheet] = new Dictionary<string, List<StringGridRow>>();
            Scenes.List.RemoveAll(s => s.Sheet == sheet);
            List<StringGridRow> rows = null;
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                string t = line.Trim();
                if (t.Length == 0 || t.StartsWith("#") || t.StartsWith("//")) continue;
                if (t[0] == '*') { labels[t.Substring(1).Trim()] = rows = new List<StringGridRow>(); continue; }
                var row = new StringGridRow(sheet, i, line);
                if (rows != null) { rows.Add(row); continue; }
                var a = row.Args;
                switch (row.Cells["Command"].ToLowerInvariant())
                {
                    case "param":
                        foreach (var arg in a.Where(x => x.Contains('='))) ParamDefaults[arg[..arg.IndexOf('=')].Trim()] = AdvParamManager.ParseValue(arg[(arg.IndexOf('=') + 1)..]);
                        break;
                    case "scenegallery":
                        Scenes.List.Add(new AdvSceneGallerySettingData { ScenarioLabel = a.ElementAtOrDefault(0)?.TrimStart('*'), Category = a.ElementAtOrDefault(1), Title = a.ElementAtOrDefault(2), Sheet = sheet });
                        break;
                    case "languages":
                        StringGridSheet.SupportedLanguages.AddRange(a.Where(x => x.Length > 0 && !StringGridSheet.SupportedLanguages.Contains(x)));
                        break;
                    default:
                        Debug.LogError($"Utage: unknown setting row ({row})");
                        break;
                }
            }
        }

        public List<StringGridRow> GetRows(string label)
        {
            if (label == null) return null;
            foreach (var s in _sheets.Values) if (s.TryGetValue(label, out var rows)) return rows;
            return null;
        }

        // The label of that name, else the label of the gallery scene of that category; null (error logged) if none.
        public string FindLabel(string name)
        {
            string n = name?.Trim().TrimStart('*');
            if (string.IsNullOrEmpty(n)) { Debug.LogError("Utage: no scenario label given"); return null; }
            if (GetRows(n) != null) return n;
            var scene = Scenes.List.Find(s => s.Category == n && GetRows(s.ScenarioLabel) != null);
            if (scene != null) return scene.ScenarioLabel;
            Debug.LogError($"Utage: scenario label '{name}' not found");
            return null;
        }
    }

    public class StringGridCells : Dictionary<string, string>
    {
        /// <summary>
        /// A missing or null key reads as "" here, where the Dictionary indexer it hides would
        /// throw; the setter still goes to the base indexer, so setting a null key throws.
        /// </summary>
        public new string this[string key] { get => key != null && TryGetValue(key, out var v) ? v : ""; set => base[key] = value; }
    }

    public class StringGridRow
    {
        public string SheetName { get; }
        public int RowIndex { get; }
        public StringGridCells Cells { get; } = new StringGridCells();
        public List<string> Args { get; } = new List<string>();

        public StringGridRow(string sheet, int rowIndex, string line)
        {
            SheetName = sheet;
            RowIndex = rowIndex;
            int comma = line.IndexOf(',');
            bool isText = IsText(comma < 0 ? line : line[..comma]);
            string[] c = line.Contains('\t') ? line.Split('\t') : line.Split(',', isText ? 3 : int.MaxValue);
            isText = IsText(c[0]);
            Cells["Command"] = c[0].Trim();
            for (int i = 1; i < c.Length; i++)
            {
                string v = isText && i == 2 ? c[i] : c[i].Trim();
                Args.Add(v);
                Cells["Arg" + i] = v;
                int eq = v.IndexOf('=');
                if (eq > 0 && (!isText || i > 2)) Cells[v[..eq].Trim()] = v[(eq + 1)..];
            }
            if (isText && c.Length > 2) Cells["Text"] = c[2];
        }

        static bool IsText(string command) => command.Trim().Length == 0 || command.Trim().Equals("Text", StringComparison.OrdinalIgnoreCase);
        public bool HasCell(string name) => Cells.ContainsKey(name);
        public string GetValue(string name) => Cells[name];
        public override string ToString() => $"{SheetName}:{RowIndex + 1} {Cells["Command"]},{string.Join(",", Args)}";
    }

    public class StringGridSheet
    {
        static string _language = "";
        public static readonly List<string> SupportedLanguages = new List<string>();
        public static bool IsSupportLocalization(string language) => SupportedLanguages.Contains(language);

        public static string Language
        {
            get => _language;
            set
            {
                if (_language == (value ?? "")) return;
                _language = value ?? "";
                if (LanguageManagerBase.Instance) LanguageManagerBase.Instance.OnRefreshCurrentLanguage();
            }
        }
    }

    public class AdvParamManager
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        static readonly string[] Ops = { "==", "!=", ">=", "<=", ">", "<" };

        public object GetParameter(string name) => name != null && _values.TryGetValue(name, out var v) ? v : null;
        public void SetParameter(string name, object value) => _values[name] = value;
        public bool TrySetParameter(string name, object value)
        {
            if (name == null || !_values.ContainsKey(name)) return false;
            _values[name] = value;
            return true;
        }

        // Text tags <param=Name> replaced by the parameter's value.
        public string Expand(string text) => Regex.Replace(text ?? "", "<param=([^>]+)>", m => Str(GetParameter(m.Groups[1].Value.Trim())));

        // "name", "!name", or "name <op> value" with ==, !=, >=, <=, >, <.
        public bool Evaluate(string cond)
        {
            cond = cond.Trim();
            foreach (var op in Ops)
            {
                int i = cond.IndexOf(op, StringComparison.Ordinal);
                if (i < 0) continue;
                object a = GetParameter(cond[..i].Trim()), b = ParseValue(cond[(i + op.Length)..]);
                double x = Num(a), y = Num(b);
                if (!double.IsNaN(x) && !double.IsNaN(y))
                    return op switch { "==" => x == y, "!=" => x != y, ">=" => x >= y, "<=" => x <= y, ">" => x > y, _ => x < y };
                bool eq = Str(a) == Str(b);
                return op == "==" ? eq : op == "!=" && !eq;
            }
            if (cond.StartsWith("!")) return !Truthy(GetParameter(cond[1..].Trim()));
            return Truthy(GetParameter(cond));
        }

        public static object ParseValue(string s)
        {
            s = s.Trim();
            if (bool.TryParse(s, out var b)) return b;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
            return s.Length >= 2 && s[0] == '"' && s[^1] == '"' ? s[1..^1] : s;
        }

        static string Str(object o) => Convert.ToString(o, CultureInfo.InvariantCulture) ?? "";
        static bool Truthy(object o) => o is string s ? s.Length > 0 : o != null && Num(o) != 0;
        static double Num(object o) => o switch
        {
            bool b => b ? 1 : 0, int i => i, long l => l, float f => f, double d => d,
            string s when double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) => v,
            _ => double.NaN
        };
    }
}
