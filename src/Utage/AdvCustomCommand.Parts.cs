using System;
using System.Linq;

namespace Utage
{
    // The game's parts of its custom commands: arguments read from the scenario row and wait flags.
    public abstract partial class AdvCustomCommand
    {
        public bool IsProceeded { get; private set; }

        // Cell "type=", else the first plain argument (MessageWindowTween,ShakePosition,time=0.5,x=10)
        public string tweenType => RowData.HasCell("type") ? RowData.Cells["type"] : FirstPlainArg(RowData);

        // The named cells a tween command reads
        public virtual string[] CommandMessageWindowTweenArg => new[] { "time", "delay", "x", "y", "z", "alpha" };

        // The command's work is done: the engine may go on
        public void JumpToProceed(AdvEngine engine) => IsProceeded = true;

        /// <summary>
        /// Cells like "a=b" and empty args are skipped; gives an empty string, not null, when no
        /// plain argument is there.
        /// </summary>
        public static string FirstPlainArg(StringGridRow row) => row.Args.FirstOrDefault(a => a.Length > 0 && !a.Contains('=')) ?? "";

        /// <summary>
        /// Case is ignored; an empty or unknown wait cell gives the default.
        /// </summary>
        public static AdvCommandWaitType WaitTypeOf(StringGridRow row, AdvCommandWaitType defaultType) =>
            Enum.TryParse(row.Cells["wait"], true, out AdvCommandWaitType t) ? t : defaultType;
    }

    public partial class AdvCustomCommandBubbleMessageLimit
    {
        bool _stop;

        public void SetStopChecker(bool stop) => _stop = stop;

        // Holds the scenario while the game loads with tasks pending (checked again each frame)
        public override bool Wait(AdvEngine engine)
        {
            // Once the flag is off it stays off until SetStopChecker turns it on again.
            if (!_stop) return false;
            BaseCore core = engine.GetComponent<BaseCore>();
            // The flag clears as soon as loading ends or no task is left, and that ends the wait.
            return _stop = core.IsNowLoading && core.TaskManager.IsTask;
        }
    }

    public partial class AdvCustomCommandMessageWindowConstraint
    {
        public override string[] CommandMessageWindowTweenArg => ArgTbl;

        // The last part of a resource path ("UI/MessageWindow" -> "MessageWindow")
        public void GetResouceName(string path, out string name) => name = path == null ? "" : path[(path.LastIndexOf('/') + 1)..];
    }

    public partial class AdvCustomCommandMessageWindowTween
    {
        // Cell "window=", else the message window shown now
        public string MessageWindowName(AdvEngine engine) => RowData.HasCell("window") ? RowData.Cells["window"] : engine.UiManager.CurrentMessageWindow.name;
    }

    public partial class AdvCustomCommandSpineAnimation
    {
        public struct CharacterInfo
        {
            public string Summary;
        }

        public AdvEngine _engine;

        // The speaker of the last text row
        public CharacterInfo currentCharacter => new CharacterInfo { Summary = _engine ? _engine.Config.CharacterLabelTextField.Text : "" };

        /// <summary>
        /// True only for a Wait command once boot loading is over.
        /// </summary>
        public bool IsWaitAdvCommandWaitBootLoading(AdvEngine engine) => _waitType == AdvCommandWaitType.Wait && !engine.IsWaitBootLoading;
    }
}
