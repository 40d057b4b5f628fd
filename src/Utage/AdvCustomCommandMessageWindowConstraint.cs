/*
 * Reads x and y offsets from the command arguments and applies them as a custom constraint to a
 * message window. DoCommand resets argValues and resolves the window name from the current
 * window's config text through GetResouceName. It fills argValues once for each name in
 * CommandMessageWindowTweenArg through ChangeDataFromEachType and GetArgument. It then passes the
 * x and y entries to CustomConstraint on the named window and finally calls ChangeDataInConfig.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// メッセージウィンドウを移動させる
    /// [MessageWindowTween] layer=0 x=0 y=100 ...
    /// </summary>
    public partial class AdvCustomCommandMessageWindowConstraint : AdvCustomCommand
    {
        public string _messageWindowName;

        public Dictionary<string, float> argValues;
        /// <summary>
        /// Names accepted by CheckConstraintType; any other name makes GetArgument log an error and
        /// store 0.
        /// </summary>
        public readonly string[] ArgTbl = new string[]
        {
            X, Y,
        };

        //左右に動く幅
        public const string X = "x";
        //上下に動く幅
        public const string Y = "y";

        public override void DoCommand(AdvEngine engine)
        {
            argValues = new Dictionary<string, float>();

            //uiManagerの表示中でもっとも手前にあるメッセージウィンドウを取得
            AdvUguiMessageWindow currentWindow = engine.UiManager.CurrentMessageWindow;

            //名前を設定
            GetResouceName(currentWindow.ConfigTextField.Text, out string messageWindowName);
            _messageWindowName = messageWindowName;

            //タイプによって引数を詰め替える
            foreach (string arg in CommandMessageWindowTweenArg)
            {
                CommandArg commandArg = new CommandArg { arg = arg };
                ChangeDataFromEachType(ref commandArg);
            }

            // Reads x and y by key, so a KeyNotFoundException is thrown unless
            // CommandMessageWindowTweenArg listed both names; only listed names get an entry in
            // argValues.
            engine.UiManager.GetMessageWindow(_messageWindowName).CustomConstraint(argValues["x"], argValues["y"]);

            //ConstraintのConfig格納
            ChangeDataInConfig();
        }
        public void ChangeDataFromEachType(ref CommandArg a)
        {
            // All three branches store the same thing, so an unlisted name still gets an entry,
            // holding 0 from GetArgument.
            switch (a.arg)
            {
                case X:
                    argValues[a.arg] = GetArgument(a.arg, CommandArgs.GetValue(a.arg));
                    break;
                case Y:
                    argValues[a.arg] = GetArgument(a.arg, CommandArgs.GetValue(a.arg));
                    break;
                default:
                    argValues[a.arg] = GetArgument(a.arg, CommandArgs.GetValue(a.arg));
                    break;
            }
        }
        public void ChangeDataInConfig()
        {
        }
        public float GetArgument(string name, string valueString)
        {
            float value;
            // A name outside ArgTbl and text that does not parse as a float both log an error and
            // return 0. For example, x=abc stores 0 for x.
            if (!CheckConstraintType(name) || !float.TryParse(valueString, out value))
            {
                Debug.LogError("Overflow Constraint Type " + name);
                return default;
            }
            return value;
        }
        public bool CheckConstraintType(string name)
        {
            return ArgTbl.Contains(name);
        }
        public struct CommandArg
        {
            public string arg;
        }

    }
}
