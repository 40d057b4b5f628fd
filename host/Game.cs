/*
 * Runs the game without a window and drives it from text commands. The constructor points the data
 * folder, resource root, scene builder and sound hook at this host. Boot runs the boot sequence.
 * Execute turns each command line into pointer, key, scroll or mouse input, then runs settle
 * frames. Objects are addressed by their slash-joined hierarchy path, which PathOf builds and
 * Require and Reach resolve. Look prints the active objects as text and empties the clip-name list
 * that the AudioSource hook fills, so each played sound shows up in exactly one look.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Obmelia.Host
{
    // Starts the game as the Unity player would and turns typed commands into input and frames.
    public class Game
    {
        // Frames run after each command, so the game can react
        public float SettleSeconds = 1f;

        public Game(string dataPath = null)
        {
            // Without a path, each process gets its own folder under the temp directory, keyed by
            // process id: process 4120 uses <temp>/obmelia-4120.
            dataPath ??= Path.Combine(Path.GetTempPath(), "obmelia-" + Environment.ProcessId);
            Directory.CreateDirectory(dataPath);
            Application.SetDataPath(dataPath);
            Resources.Root = Path.Combine(AppContext.BaseDirectory, "Resources");
            SceneManager.SceneBuilder = Scenes.Build;
            // s_played is static, so clearing it here and setting the hook again keeps a new Game
            // from reporting clips played before it was made.
            s_played.Clear();
            AudioSource.Played = clip => s_played.Add(clip.name);
        }

        // The boot scene: the persistent systems, the platform, the options, then the data check
        public void Boot()
        {
            Scenes.BuildSystem();
            FrameLoop.RunFrames(1);
            PlatformConnector.Connect().Forget();
            OptionManager.LoadOptionSetting().Forget();
            PlaySceneHandler.DataCheck();
            // Twice the settle time (2 seconds by default) gives the platform connect and the
            // options load frames to finish, since both are started with Forget and never awaited.
            FrameLoop.RunSeconds(2 * SettleSeconds);
        }

        public string Execute(string line)
        {
            // Splitting into at most three parts lets the last argument keep its spaces: "type
            // Canvas/Name Ann Lee" gives command, path and "Ann Lee". A path itself can't contain
            // a space.
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank or all-whitespace line returns at once and runs no frames.
            if (parts.Length == 0) return "";
            string reply = "";
            try
            {
                switch (parts[0])
                {
                    case "click":   // repeated presses come 20 a second, as a quick mouse
                        // With "click Canvas/Ok 3" the object is pressed three times, and the loop
                        // stops at the first blocked press so the reply names it once.
                        int presses = parts.Length > 2 ? int.Parse(parts[2], CultureInfo.InvariantCulture) : 1;
                        for (int i = 0; i < presses && reply == ""; i++)
                        {
                            // The pause comes between presses, not before the first, so n presses
                            // span (n-1)*0.05 s before the settle frames.
                            if (i > 0) FrameLoop.RunSeconds(0.05f);
                            if (!PointerInput.Click(Reach(parts[1]))) reply = $"blocked: {parts[1]} can't be reached by the pointer\n";
                        }
                        break;
                    case "hover":
                        if (!PointerInput.Hover(Reach(parts[1]))) reply = $"blocked: {parts[1]} can't be reached by the pointer\n";
                        break;
                    case "drag":
                        // The drop target is resolved with Require, so unlike the dragged object
                        // it may be inactive.
                        if (!PointerInput.Drag(Reach(parts[1]), Require(parts[2]))) reply = $"blocked: {parts[1]} can't be reached by the pointer\n";
                        break;
                    case "type":
                        var target = Reach(parts[1]);
                        var slider = target.GetComponent<Slider>();
                        // A slider takes the number directly. Anything else is treated as an input
                        // field, and a missing text argument submits an empty string.
                        if (slider != null) slider.value = float.Parse(parts[2], CultureInfo.InvariantCulture);
                        else target.GetComponent<InputField>().SetTextAndSubmit(parts.Length > 2 ? parts[2] : "");
                        break;
                    case "key":
                        var key = Enum.Parse<KeyCode>(parts[1], true);
                        // "key Space" presses once; "key Space 0.5" holds the key through half a
                        // second of frames and then releases it.
                        if (parts.Length < 3) { Input.PressKey(key); break; }
                        Input.HoldKey(key);
                        FrameLoop.RunSeconds(float.Parse(parts[2], CultureInfo.InvariantCulture));
                        Input.ReleaseKey(key);
                        break;
                    case "scroll":
                        Input.SetScroll(new Vector2(0, float.Parse(parts[1], CultureInfo.InvariantCulture)));
                        break;
                    case "mouse":
                        Input.SetMouse(new Vector3(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture)));
                        break;
                    case "wait":
                        FrameLoop.RunSeconds(float.Parse(parts[1], CultureInfo.InvariantCulture));
                        // wait returns before the settle step, so it advances exactly the given
                        // seconds; look also returns without advancing time.
                        return "";
                    case "look":
                        return Look();
                    default:
                        return $"unknown command: {parts[0]}\n";
                }
            }
            catch (Exception e) when (e is not OutOfMemoryException)
            {
                // Parse errors, unknown or hidden paths and other failures become an error reply,
                // and the settle frames below are skipped.
                return $"error: {e.Message}\n";
            }
            // Every successful input command, blocked clicks included, is followed by
            // SettleSeconds of frames before its reply is returned.
            FrameLoop.RunSeconds(SettleSeconds);
            return reply;
        }

        // The "screen": the texts, buttons and sliders of the active objects, by path
        public static string Look()
        {
            var sb = new StringBuilder();
            var camera = Camera.main;
            // The 0.## format keeps at most two decimals: a size of 7 prints as 7, and 6.1234
            // prints as 6.12.
            if (camera != null) sb.AppendLine($"[camera] size {camera.orthographicSize:0.##} at ({camera.transform.position.x:0.##}, {camera.transform.position.y:0.##})");
            if (s_played.Count > 0) sb.AppendLine("[sounds] " + string.Join(", ", s_played));
            // Clearing after printing is what limits each played clip to a single look.
            s_played.Clear();
            foreach (var go in AllActive())
            {
                // A UGUI Text wins over a TMP text when an object carries both.
                var text = go.GetComponent<Text>()?.text ?? go.GetComponent<TMPro.TMP_Text>()?.text;
                var input = go.GetComponent<InputField>();
                // The checks are ordered: an input field is listed as input even if it also has a
                // button. Plain text is listed only for objects that match none of the interactive
                // kinds.
                if (input != null) sb.AppendLine($"{PathOf(go)} [input] {input.text}");
                else if (go.GetComponent<Button>() != null || go.GetComponent<AdvButton>() != null) sb.AppendLine($"{PathOf(go)} [button]");
                else if (go.GetComponent<Slider>() is Slider slider) sb.AppendLine($"{PathOf(go)} [slider] {slider.value:0.##}");
                else if (go.GetComponents<MonoBehaviour>().Any(c => c is UnityEngine.EventSystems.IPointerClickHandler or UnityEngine.EventSystems.IPointerDownHandler))
                    sb.AppendLine($"{PathOf(go)} [object]");   // a scene object the pointer can click
                else if (!string.IsNullOrEmpty(text)) sb.AppendLine($"{PathOf(go)}: {text}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sorting by path gives a stable listing in which a parent comes before its children,
        /// since a prefix sorts first.
        /// </summary>
        static GameObject[] AllActive() =>
            UnityEngine.Object.FindObjectsByType<Transform>(FindObjectsInactive.Exclude, FindObjectsSortMode.None)
                .Select(t => t.gameObject).Where(g => g.activeInHierarchy).OrderBy(PathOf).ToArray();

        /// <summary>
        /// Recurses up to the root: NewGame under Title under Canvas gives "Canvas/Title/NewGame".
        /// Siblings with the same name share a path, and Require returns the first of them.
        /// </summary>
        public static string PathOf(GameObject go) =>
            go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        // Finds an object by its path ("Canvas/Title/NewGame"), active ones first
        public static GameObject Require(string path) =>
            AllActive().FirstOrDefault(g => PathOf(g) == path)
            ?? UnityEngine.Object.FindObjectsByType<Transform>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                .Select(t => t.gameObject).FirstOrDefault(g => PathOf(g) == path)
            ?? throw new ArgumentException($"no object at {path}");

        // The object a typed command acts on: a hidden one is refused, as a player can't see it
        static GameObject Reach(string path)
        {
            // Require falls back to inactive objects, so the active check is repeated here.
            var go = Require(path);
            return go.activeInHierarchy ? go : throw new ArgumentException($"{path} is hidden");
        }

        // The clips played since the last look
        static readonly System.Collections.Generic.List<string> s_played = new();
    }
}
