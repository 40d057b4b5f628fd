/*
 * Animates a message window's RectTransform with one of eighteen DOTween motions chosen by
 * tweenType, taking time, delay, x, y, z and alpha from the command arguments. DoCommand first
 * fills argValues, one entry per name in CommandMessageWindowTweenArg, through
 * ChangeDataFromEachType. That method sends time and delay to ChangeCommonData and transform names
 * to ChangeTransformData, and both end in GetArgument. It then starts the chosen tween. In Wait
 * mode a separate scale-to-1 tween with the same time and delay calls JumpToProceed when DOTween
 * kills it, which includes the automatic kill on completion. In any other mode JumpToProceed is
 * called right after the tween starts.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// メッセージウィンドウを揺らしたりさせる
    /// [MessageWindowTween] layer=0 x=0 y=100 ...
    /// </summary>
    public partial class AdvCustomCommandMessageWindowTween : AdvCustomCommand
    {
        /// <summary>
        /// Defaults to Wait; any other value makes DoCommand advance the scenario without waiting
        /// for the animation.
        /// </summary>
        public AdvCommandWaitType _waitType = AdvCommandWaitType.Wait;
        public Sequence _sequence;
        /// <summary>
        /// True while _sequence is null or DOTween no longer reports it active.
        /// </summary>
        public bool IsDone { get { return null == _sequence || !_sequence.IsActive(); } }

        /// <summary>
        /// Rebuilt on each DoCommand; every tween case reads its values from here by argument name.
        /// </summary>
        public Dictionary<string, float> argValues;
        /// <summary>
        /// Maps each tween type to the argument names it accepts. CheckTweenType looks up x, y, z
        /// and alpha here, and GetArgument rejects any tween type that is not a key. PunchScale is
        /// the only entry without alpha, so alpha is stored as 0 for it.
        /// </summary>
        public readonly Dictionary<string, string[]> ArgTbl = new Dictionary<string, string[]>
        {
            {   MoveAdd,   new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   MoveBy,   new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   MoveFrom,   new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   MoveTo, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   PunchPosition,   new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   PunchRotation, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   PunchScale, new string[]{ Time, Delay, X, Y, Z}},
            {   RotateAdd, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   RotateBy, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   RotateFrom, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   RotateTo, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   ScaleAdd, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   ScaleBy, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   ScaleFrom, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            {   ScaleTo, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            //シェイクします
            {   ShakePosition, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            //シェイクします
            {   ShakeRotation, new string[]{ Time, Delay, X, Y, Z, Alpha}},
            //シェイクします
            {   ShakeScale, new string[]{ Time, Delay,X, Y, Z, Alpha}},
        };

        /// <summary>
        /// Tween type names, matched against tweenType in DoCommand and used as keys of ArgTbl.
        /// </summary>
        public const string MoveAdd = "MoveAdd";
        public const string MoveBy = "MoveBy";
        public const string MoveFrom = "MoveFrom";
        public const string MoveTo = "MoveTo";
        public const string PunchPosition = "PunchPosition";
        public const string PunchRotation = "PunchRotation";
        public const string PunchScale = "PunchScale";
        public const string RotateAdd = "RotateAdd";
        public const string RotateBy = "RotateBy";
        public const string RotateFrom = "RotateFrom";
        public const string RotateTo = "RotateTo";
        public const string ScaleAdd = "ScaleAdd";
        public const string ScaleBy = "ScaleBy";
        public const string ScaleFrom = "ScaleFrom";
        public const string ScaleTo = "ScaleTo";
        public const string ShakePosition = "ShakePosition";
        public const string ShakeRotation = "ShakeRotation";
        public const string ShakeScale = "ShakeScale";
        //共通
        public const string Time = "time";
        public const string Delay = "delay";

        //Position & Rotation & Scale
        public const string X = "x";
        public const string Y = "y";
        public const string Z = "z";

        public const string Alpha = "alpha";


        /// <summary>
        /// Arguments are gathered before any tween is built because every case indexes argValues by
        /// name. If a name is absent from CommandMessageWindowTweenArg, that lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public override void DoCommand(AdvEngine engine)
        {
            //引数の格納
            argValues = new Dictionary<string, float>();
            //メッセージウィンドウのRectTransform
            RectTransform rectTransform = engine.UiManager.GetMessageWindow(MessageWindowName(engine))._window.RectTransform;
            //タイプによって引数を詰め替える
            foreach (string arg in CommandMessageWindowTweenArg)
            {
                // The CommandArg struct carries the engine, the tween type and the current
                // argument name into the per-argument helpers.
                CommandArg commandArg = new CommandArg { engine = engine, tweenType = tweenType, arg = arg };
                ChangeDataFromEachType(ref commandArg);
            }

            //Sequenceを取得
            _sequence = DOTween.Sequence();

            //Waitなので、アニメ=コマンドの完了処理
            if (_waitType == AdvCommandWaitType.Wait)
            {
                //アニメのシーケンスを途中でキルしたときに、コマンドがとまったままにならないようにしている
                rectTransform.DOScale(1, argValues["time"])
                    .SetDelay(argValues["delay"])
                    .OnKill(() => { JumpToProceed(engine); });
            }

            //DOTweenアニメ設定
            switch (tweenType)
            {
                // Adds the x, y, z offset to the current world position and moves there. For
                // example, position (100, 50, 0) with x=0 y=100 z=0 ends at (100, 150, 0).
                case MoveAdd:
                    rectTransform.DOMove(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]) + rectTransform.position,
                        argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                // Same target as MoveAdd: the current position plus the offset.
                case MoveBy:
                    rectTransform.DOMove(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]) + rectTransform.position,
                        argValues["time"])
                        .SetDelay(argValues["delay"]);

                    break;
                // From() swaps the ends, so the window starts at the current position plus the
                // offset and travels back to where it is now.
                case MoveFrom:
                    rectTransform.DOMove(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]) + rectTransform.position,
                        argValues["time"])
                        .From()
                        .SetDelay(argValues["delay"]);
                    break;
                // Here x, y, z are an absolute world position rather than an offset.
                case MoveTo:
                    rectTransform.DOMove(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                        argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                // Punches toward the x, y, z vector for the given time and springs back to the
                // starting position.
                case PunchPosition:
                    rectTransform.DOPunchPosition(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                        argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                case PunchRotation:
                    rectTransform.DOPunchRotation(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                        argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                case PunchScale:
                    rectTransform.DOPunchScale(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                        argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                // Targets the current Euler angles plus the offset. FastBeyond360 lets totals
                // above 360 turn fully instead of taking the shortest path.
                case RotateAdd:
                    rectTransform.DORotate(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]) + rectTransform.rotation.eulerAngles,
                        argValues["time"],
                        RotateMode.FastBeyond360)
                        .SetDelay(argValues["delay"]);
                    break;
                // WorldAxisAdd treats x, y, z as an amount added around world axes, not as a
                // target.
                case RotateBy:
                    rectTransform.DORotate(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                        argValues["time"],
                        RotateMode.WorldAxisAdd)
                        .SetDelay(argValues["delay"]);
                    break;
                // Starts at the current angles plus the offset and rotates back to the current
                // angles.
                case RotateFrom:
                    rectTransform.DORotate(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]) + rectTransform.rotation.eulerAngles,
                        argValues["time"],
                        RotateMode.FastBeyond360)
                        .From()
                        .SetDelay(argValues["delay"]);
                    break;
                // Absolute Euler target, using DOTween's default rotate mode.
                case RotateTo:
                    rectTransform.DORotate(
                        new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                        argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                // Scale tweens use only z, as one uniform value. ScaleAdd adds z to the current x
                // scale; for example, scale 1 with z=0.5 goes to 1.5 on every axis.
                case ScaleAdd:
                    rectTransform.DOScale(argValues["z"] + rectTransform.localScale.x, argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                // ScaleBy and ScaleTo both treat z as an absolute uniform scale.
                case ScaleBy:
                    rectTransform.DOScale(argValues["z"], argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                // Starts at the current x scale plus z and returns to the current scale.
                case ScaleFrom:
                    rectTransform.DOScale(argValues["z"] + rectTransform.localScale.x, argValues["time"])
                        .From()
                        .SetDelay(argValues["delay"]);
                    break;
                case ScaleTo:
                    rectTransform.DOScale(argValues["z"], argValues["time"])
                        .SetDelay(argValues["delay"]);
                    break;
                // The three shake cases use x, y, z as per-axis strength over the given time.
                case ShakePosition:
                    rectTransform.DOShakePosition(argValues["time"], new Vector3(argValues["x"], argValues["y"], argValues["z"]))
                        .SetDelay(argValues["delay"]);
                    break;
                case ShakeRotation:
                    rectTransform.DOShakeRotation(argValues["time"], new Vector3(argValues["x"], argValues["y"], argValues["z"]))
                        .SetDelay(argValues["delay"]);
                    break;
                case ShakeScale:
                    rectTransform.DOShakeScale(argValues["time"], new Vector3(argValues["x"], argValues["y"], argValues["z"]))
                        .SetDelay(argValues["delay"]);
                    break;
                // An unknown type only logs an error; in Wait mode the scale tween set up above
                // still runs and advances the scenario when it is killed.
                default:
                    Debug.LogError("Overflow Tween Type " + tweenType);
                    break;
            }

            //Asyncを指定していたら、終了を待たずでコマンド終了
            if (_waitType != AdvCommandWaitType.Wait)
            {
                // In non-Wait modes the scenario moves on at once while the tween keeps playing.
                JumpToProceed(engine);
            }
        }

        /// <summary>
        /// Holds the command only while the engine waits on boot loading; the end of the animation
        /// is reported through JumpToProceed instead.
        /// </summary>
        public override bool Wait(AdvEngine engine)
        {
            //終わるまではこの処理をスルー
            return engine.IsWaitBootLoading;
        }

        /// <summary>
        /// Routes each argument name. Time and delay are read for any known tween type, while x, y,
        /// z and alpha are read only where ArgTbl allows them for the type. Any other name is
        /// stored as -31.
        /// </summary>
        public void ChangeDataFromEachType(ref CommandArg a)
        {
            switch (a.arg)
            {
                //共通
                case Time:
                case Delay:
                    ChangeCommonData(ref a);
                    break;
                case X:
                case Y:
                case Z:
                case Alpha:
                    ChangeTransformData(ref a);
                    break;
                default:
                    argValues[a.arg] = -31;
                    break;
            }
        }
        //共通の引数
        public void ChangeCommonData(ref CommandArg a)
        {
            argValues[a.arg] = GetArgument(a.tweenType, a.arg, CommandArgs.GetValue(a.arg));
        }
        //Position & Rotation & Scaleの引数
        public void ChangeTransformData(ref CommandArg a)
        {
            // A transform argument not listed for this tween type is stored as 0 without reading
            // the command, as with alpha under PunchScale.
            if (!CheckTweenType(a.tweenType, a.arg))
            {
                argValues[a.arg] = default;
                return;
            }
            argValues[a.arg] = GetArgument(a.tweenType, a.arg, CommandArgs.GetValue(a.arg));
        }
        /// <summary>
        /// An unknown tween type logs an error and returns 0; a value that does not parse as a
        /// float returns 0 with no log. A bad time therefore gives a zero-length tween, and a bad
        /// delay gives no delay.
        /// </summary>
        public float GetArgument(string tweenType, string name, string valueString)
        {
            if (!ArgTbl.ContainsKey(tweenType))
            {
                Debug.LogError("Overflow Tween Type " + tweenType);
                return default;
            }
            float value;
            if (!float.TryParse(valueString, out value))
            {
                return default;
            }
            return value;
        }
        /// <summary>
        /// True only when the type is a key of ArgTbl and its array contains the name.
        /// </summary>
        public bool CheckTweenType(string type, string name)
        {
            string[] args;
            return ArgTbl.TryGetValue(type, out args) && args.Contains(name);
        }
        /// <summary>
        /// Bundles the inputs for one argument; it is passed by ref to the helpers.
        /// </summary>
        public struct CommandArg
        {
            public AdvEngine engine;
            public string tweenType;
            public string arg;
        }
    }
}
