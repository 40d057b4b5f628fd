/*
 * Registers a parser for each of six command ids at boot and removes them again on clear; the
 * shared CreateCustomCommand builds the command for a row, filling its fields from named cells or
 * the first plain argument, and hands the engine found at boot to SpineAnimation commands.
 */
using System.Globalization;
using UnityEngine;

namespace Utage
{
    // Registers the game's custom commands when the engine boots (put it on the AdvEngine or a child). Rows:
    // BubbleMessageLimit,<id> | MessageWindowAnimation,<clip>[,layer=][,speed=] | MessageWindowConstraint,x=,y=
    // MessageWindowTween,<type>,time=,delay=,x=,y=,z=[,window=][,wait=None|Wait|Async] | TweenMaskedImage,<type>,name=,time=,...
    // SpineAnimation,<character>,animation=[,layer=][,speed=][,trans=][,async=true][,wait=Wait]
    public class ObmeliaCustomCommandManager : AdvCustomCommandManager
    {
        static readonly string[] Ids = { "BubbleMessageLimit", "MessageWindowAnimation", "MessageWindowConstraint", "MessageWindowTween", "TweenMaskedImage", "SpineAnimation" };
        AdvEngine _engine;

        public override void OnBootInit()
        {
            _engine = GetComponentInParent<AdvEngine>(true);
            // The bubble message limit command looks up BaseCore on the engine in its Wait, so one
            // is added here if the engine object lacks it.
            if (_engine && !_engine.GetComponent<BaseCore>()) _engine.gameObject.AddComponent<BaseCore>();
            foreach (var id in Ids) AddCustomParser(id, CreateCustomCommand);
        }

        public override void OnClear()
        {
            foreach (var id in Ids) RemoveCustomParser(id);
        }

        public void CreateCustomCommand(string id, StringGridRow row, AdvSettingDataManager dataManager, ref AdvCommand command)
        {
            // The id is lower-cased, so matching ignores case; an id not listed leaves the
            // passed-in command as it was. Wait types default differently: Wait for both tweens,
            // None for SpineAnimation.
            command = id.ToLowerInvariant() switch
            {
                "bubblemessagelimit" => new AdvCustomCommandBubbleMessageLimit { limit = (int)Number(CellOrArg(row, "limit")) },
                "messagewindowanimation" => new AdvCustomCommandMessageWindowAnimation
                    { _animationName = CellOrArg(row, "animation"), _layer = (int)Number(row.Cells["layer"]), _speed = Number(row.Cells["speed"]) },
                "messagewindowconstraint" => new AdvCustomCommandMessageWindowConstraint(),
                "messagewindowtween" => new AdvCustomCommandMessageWindowTween { _waitType = AdvCustomCommand.WaitTypeOf(row, AdvCommandWaitType.Wait) },
                "tweenmaskedimage" => new AdvCustomCommandTweenMaskedImage { _waitType = AdvCustomCommand.WaitTypeOf(row, AdvCommandWaitType.Wait) },
                "spineanimation" => new AdvCustomCommandSpineAnimation
                    { spriteName = AdvCustomCommand.FirstPlainArg(row), _waitType = AdvCustomCommand.WaitTypeOf(row, AdvCommandWaitType.None), _engine = _engine },
                _ => command
            };
        }

        /// <summary>
        /// A named cell wins; when it is absent, the first argument without '=' is used, as in
        /// BubbleMessageLimit,5.
        /// </summary>
        static string CellOrArg(StringGridRow row, string name) => row.HasCell(name) ? row.Cells[name] : AdvCustomCommand.FirstPlainArg(row);
        /// <summary>
        /// Parsed with the invariant culture, so "0.5" reads the same in every locale; empty or
        /// unreadable text gives 0, and callers that cast to int truncate, so "2.9" becomes 2.
        /// </summary>
        static float Number(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0f;
    }
}
