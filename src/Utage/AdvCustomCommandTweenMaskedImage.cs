/*
 * Runs one DOTween motion, chosen by tweenType, on each masked graphic listed by the UI manager's
 * primary layer event. For each graphic, DoCommand fills argValues through ChangeDataFromEachType
 * for every name in CommandMessageWindowTweenArg and renames the graphic to the command's name
 * argument. It then starts the tween on the graphic's RectTransform. In Wait mode it also adds a
 * scale-to-1 tween whose kill handler calls Done and then JumpToProceed; DOTween's automatic kill
 * on completion triggers this as well. In other modes JumpToProceed runs once, after every graphic
 * has been started.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// マスクされた画像を揺らしたりさせる
    /// [MessageWindowTween] layer=0 x=0 y=100 ...
    /// </summary>
    public partial class AdvCustomCommandTweenMaskedImage : AdvCustomCommand
    {
        /// <summary>
        /// Set to true by Done when a Wait-mode scale tween is killed.
        /// </summary>
        public bool _isDone;
        /// <summary>
        /// Defaults to Wait; any other value advances the scenario without waiting.
        /// </summary>
        public AdvCommandWaitType _waitType = AdvCommandWaitType.Wait;
        /// <summary>
        /// Replaced with a fresh DOTween sequence on each DoCommand.
        /// </summary>
        public Sequence _sequence;

        /// <summary>
        /// Rebuilt on each DoCommand and rewritten for each graphic from the same command
        /// arguments, so every graphic gets the same values.
        /// </summary>
        public Dictionary<string, float> argValues;
        /// <summary>
        /// Maps each tween type to its accepted argument names. CheckTweenType looks up x, y, z and
        /// alpha here, and GetArgument rejects types that are not keys. PunchScale alone leaves out
        /// alpha.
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
        /// Tween type names, matched against tweenType and used as keys of ArgTbl.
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
        /// Arguments are read per graphic before its tween is built because every case indexes
        /// argValues by name. A name missing from CommandMessageWindowTweenArg makes that lookup
        /// throw KeyNotFoundException.
        /// </summary>
        public override void DoCommand(AdvEngine engine)
        {
            //引数の格納
            argValues = new Dictionary<string, float>();

            //Sequenceを取得
            _sequence = DOTween.Sequence();

            //引数配列
            string[] tmpMotionArg = CommandMessageWindowTweenArg;

            //メッセージウィンドウ内にあるマスクされているやつを取得
            List<AdvMaskedGraphicObject> advMaskedImage = engine.UiManager._primaryLayerEvent.Graphics;

            //引数ぶんの処理
            foreach (AdvMaskedGraphicObject imageGraphic in advMaskedImage)
            {
                // An empty graphics list starts no tween, and in Wait mode this method then makes
                // no call to JumpToProceed.
                foreach (string arg in tmpMotionArg)
                {
                    // targetName takes the graphic's current name, which after the first argument
                    // of this loop is already the name argument written below.
                    CommandArg commandArg = new CommandArg { engine = engine, targetName = imageGraphic.Graphic.name, tweenType = tweenType, arg = arg };
                    ChangeDataFromEachType(ref commandArg);
                    //Resource名を入れる
                    imageGraphic.Graphic.name = CommandArgs.GetValue("name");
                }

                //RectTransformを取得
                RectTransform tmpRectTransform = (RectTransform)imageGraphic.Graphic.transform;

                //Waitなので、アニメ=コマンドの完了処理
                if (_waitType == AdvCommandWaitType.Wait)
                {
                    //アニメのシーケンスを途中でキルしたときに、コマンドがとまったままにならないようにしている
                    tmpRectTransform.DOScale(1, argValues["time"])
                        .SetDelay(argValues["delay"])
                        .OnKill(() => { Done(); JumpToProceed(engine); });
                }


                // With several graphics in Wait mode, each scale tween's kill handler calls
                // JumpToProceed, so it runs once per graphic.
                switch (tweenType)
                {
                    // Adds the x, y, z offset to the current world position. For example, (100,
                    // 50, 0) with y=100 ends at (100, 150, 0).
                    case MoveAdd:
                        tmpRectTransform.DOMove(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]) + tmpRectTransform.position,
                            argValues["time"])
                            .SetDelay(argValues["delay"]);

                        break;
                    // Same target as MoveAdd: the current position plus the offset.
                    case MoveBy:
                        tmpRectTransform.DOMove(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]) + tmpRectTransform.position,
                            argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    // From() makes the offset position the start and the current position the end.
                    case MoveFrom:
                        tmpRectTransform.DOMove(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]) + tmpRectTransform.position,
                            argValues["time"])
                            .From()
                            .SetDelay(argValues["delay"]);
                        break;
                    // x, y, z are an absolute world position here.
                    case MoveTo:
                        tmpRectTransform.DOMove(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                            argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    // Punches toward the vector and springs back to the start over the given time.
                    case PunchPosition:
                        tmpRectTransform.DOPunchPosition(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                            argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    case PunchRotation:
                        tmpRectTransform.DOPunchRotation(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                            argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    case PunchScale:
                        tmpRectTransform.DOPunchScale(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                            argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    // Current Euler angles plus the offset; FastBeyond360 allows turns past 360
                    // instead of the shortest path.
                    case RotateAdd:
                        tmpRectTransform.DORotate(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]) + tmpRectTransform.rotation.eulerAngles,
                            argValues["time"],
                            RotateMode.FastBeyond360)
                            .SetDelay(argValues["delay"]);
                        break;
                    // WorldAxisAdd adds x, y, z around the world axes.
                    case RotateBy:
                        tmpRectTransform.DORotate(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                            argValues["time"],
                            RotateMode.WorldAxisAdd)
                            .SetDelay(argValues["delay"]);
                        break;
                    // Starts at the current angles plus the offset and returns to the current
                    // angles.
                    case RotateFrom:
                        tmpRectTransform.DORotate(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]) + tmpRectTransform.rotation.eulerAngles,
                            argValues["time"],
                            RotateMode.FastBeyond360)
                            .From()
                            .SetDelay(argValues["delay"]);
                        break;
                    // Absolute Euler target with DOTween's default rotate mode.
                    case RotateTo:
                        tmpRectTransform.DORotate(
                            new Vector3(argValues["x"], argValues["y"], argValues["z"]),
                            argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    // Scale cases use only z as a uniform value. ScaleAdd adds z to the current x
                    // scale; for example, 1 with z=0.5 becomes 1.5.
                    case ScaleAdd:
                        tmpRectTransform.DOScale(argValues["z"] + tmpRectTransform.localScale.x, argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    // ScaleBy and ScaleTo treat z as an absolute uniform scale.
                    case ScaleBy:
                        tmpRectTransform.DOScale(argValues["z"], argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    // Starts at the current x scale plus z and returns to the current scale.
                    case ScaleFrom:
                        tmpRectTransform.DOScale(argValues["z"] + tmpRectTransform.localScale.x, argValues["time"])
                            .From()
                            .SetDelay(argValues["delay"]);
                        break;
                    case ScaleTo:
                        tmpRectTransform.DOScale(argValues["z"], argValues["time"])
                            .SetDelay(argValues["delay"]);
                        break;
                    // The shake cases use x, y, z as per-axis strength over the given time.
                    case ShakePosition:
                        tmpRectTransform.DOShakePosition(argValues["time"], new Vector3(argValues["x"], argValues["y"], argValues["z"]))
                            .SetDelay(argValues["delay"]);
                        break;
                    case ShakeRotation:
                        tmpRectTransform.DOShakeRotation(argValues["time"], new Vector3(argValues["x"], argValues["y"], argValues["z"]))
                            .SetDelay(argValues["delay"]);
                        break;
                    case ShakeScale:
                        tmpRectTransform.DOShakeScale(argValues["time"], new Vector3(argValues["x"], argValues["y"], argValues["z"]))
                            .SetDelay(argValues["delay"]);
                        break;
                    // An unknown type only logs an error; the Wait-mode scale tween for this
                    // graphic still runs.
                    default:
                        Debug.LogError("Overflow Tween Type " + tweenType);
                        break;
                }
            }
            //Asyncを指定していたら、終了を待たずでコマンド終了
            if (_waitType != AdvCommandWaitType.Wait)
            {
                // In non-Wait modes the scenario advances right away while the tweens play on.
                JumpToProceed(engine);
            }
        }

        /// <summary>
        /// Holds the command only during engine boot loading; the end of the animation is reported
        /// through JumpToProceed.
        /// </summary>
        public override bool Wait(AdvEngine engine)
        {
            //終わるまではこの処理をスルー
            return engine.IsWaitBootLoading;
        }

        /// <summary>
        /// Time and delay are read for any known tween type, and x, y, z and alpha only where
        /// ArgTbl lists them for the type. Any other name is stored as -31.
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
        //アニメが終わったときの処理
        public void Done()
        {
            // Called from the Wait-mode kill handler before JumpToProceed.
            _isDone = true;
        }
        //共通の引数
        public void ChangeCommonData(ref CommandArg a)
        {
            argValues[a.arg] = GetArgument(a.tweenType, a.arg, CommandArgs.GetValue(a.arg));
        }
        //Position & Rotation & Scaleの引数
        public void ChangeTransformData(ref CommandArg a)
        {
            // A transform argument the tween type does not list is stored as 0 without reading the
            // command.
            if (!CheckTweenType(a.tweenType, a.arg))
            {
                argValues[a.arg] = default;
                return;
            }
            argValues[a.arg] = GetArgument(a.tweenType, a.arg, CommandArgs.GetValue(a.arg));
        }
        /// <summary>
        /// An unknown tween type logs an error and returns 0; a value that fails to parse returns 0
        /// without a log, giving an instant tween or no delay.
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
        /// True only when the type is an ArgTbl key whose array contains the name.
        /// </summary>
        public bool CheckTweenType(string type, string name)
        {
            string[] args;
            return ArgTbl.TryGetValue(type, out args) && args.Contains(name);
        }
        /// <summary>
        /// Bundles the inputs for one argument, including the graphic's name at the time it was
        /// read.
        /// </summary>
        public struct CommandArg
        {
            public AdvEngine engine;
            public string targetName;
            public string tweenType;
            public string arg;
        }
    }
}
