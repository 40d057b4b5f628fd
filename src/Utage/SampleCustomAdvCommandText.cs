/*
 * Registers the custom command IDs log and text with the ADV engine and supplies the command
 * classes they create. OnBootInit adds both parsers pointing to CreateCustomCommand, which maps
 * each ID to a new command instance. OnDestroy and OnClear remove both again.
 * SampleAdvCommandDebugLog writes its label text plus the current time to the Unity log, and
 * SampleCustomAdvCommandText writes the same kind of line to the UI manager's system text.
 */
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// カスタムコマンドを登録するサンプル
    /// アドベンチャーエンジンの隣にアタッチして下さい。
    /// </summary>
    [AddComponentMenu("Utage/ADV/Examples/SampleCustomCommand")]
    public class SampleCustomCommand : AdvCustomCommandManager
    {

        #region ここから下にインスタンスしたユーザー独自のCustomCommandのレジストリを並べる

        //それぞれ独自のカスタムクラスをインスタンスする
        public override void OnBootInit()
        {
            // Base initialization runs before the two parsers are added.
            base.OnBootInit();
            //AdvCommandCustomのIDを設定
            this.AddCustomParser("log", this.CreateCustomCommand);
            this.AddCustomParser("text", this.CreateCustomCommand);
        }

        public void OnDestroy()
        {
            //登録したパーサーを削除して解放
            this.RemoveCustomParser("log");
            this.RemoveCustomParser("text");
            // The parsers are removed before the base cleanup runs.
            base.OnDestroy();
        }
        
        //登録したインスタンスのレジストリをリセットする
        public override void OnClear()
        {
            // After a clear both IDs stay unregistered until OnBootInit runs again.
            base.OnClear();
            this.RemoveCustomParser("log");
            this.RemoveCustomParser("text");
        }
        
        #endregion

        /// <summary>
        /// カスタムコマンドの生成
        /// </summary>
        /// <param name="row">本に書かれている行</param>
        /// <param name="dataManager">アドベンチャーゲームエンジンデータ管理クラス</param>
        /// <param name="command">生成したコマンド</param>
        public void CreateCustomCommand(string id, StringGridRow row, AdvSettingDataManager dataManager, ref AdvCommand command)
        {
            //IDに応じたCustomCommandを生成する
            switch (id)
            {
                case "log":  //Debug.Logを用いた処理
                    command = new SampleAdvCommandDebugLog();
                    break;

                case "text":      //SystemTextを用いた処理
                    command = new SampleCustomAdvCommandText();
                    break;

                // An unknown ID leaves the ref command as the caller passed it in.
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// 1つ目の処理（Debug.Log）のCustomCommand
    /// このクラスやメソッドを新規作成された場合は、メソッド名、綴りに注意して下さい！
    /// </summary>
    public class SampleAdvCommandDebugLog : AdvCommand
    {
        /// <summary>
        /// Debug.Logの内容
        /// </summary>
        public string log;

        /// <summary>
        /// ログを出力する
        /// </summary>
        /// <param name="engine"></param>
        public override void DoCommand(AdvEngine engine)
        {
            // ----------------------------------
            //以下 自動入力用のコード
            switch (args.Count)
            {
                // With exactly one argument, log takes the label text when
                // ParseLabelNameArgumentIfMatchToDefaultArg succeeds; any other count goes to
                // ParseCheck, and log keeps its current value.
                case 1:
                    ScenarioLabel label = new ScenarioLabel();
                    if (ParseLabelNameArgumentIfMatchToDefaultArg(ref label))
                    {
                        log = label.text;
                    }
                    break;
                default:
                    base.ParseCheck();
                    break;
            }
            // ----------------------------------
            // ----------------------------------
            // ここから下は自前の処理を書いて下さい
            log += " is Checked at"+ System.DateTime.Now.ToString();
            // The time is appended to log itself, so when log is not reassigned above, each run of
            // the same instance adds another suffix.
            Debug.Log(log);
            // ----------------------------------
        }
    }


    /// <summary>
    /// 2つ目の処理（SystemTextを用いた処理）のCustomCommand
    /// このクラスやメソッドを新規作成された場合は、メソッド名、綴りに注意して下さい！
    /// </summary>
    public class SampleCustomAdvCommandText : AdvCommand
    {
        /// <summary>
        /// log内容
        /// </summary>
        public string log;

        /// <summary>
        /// SystemTextにテキストを表示する
        /// </summary>
        /// <param name="engine">アドベンチャーゲームエンジン</param>
        public override void DoCommand(AdvEngine engine)
        {
            // ----------------------------------
            //以下 自動入力用のコード
            switch (args.Count)
            {
                // Same parsing as the log command: one argument sets log from the label, and any
                // other count goes to ParseCheck.
                case 1:
                    ScenarioLabel label = new ScenarioLabel();
                    if (ParseLabelNameArgumentIfMatchToDefaultArg(ref label))
                    {
                        log = label.text;
                    }
                    break;
                default:
                    // Here log is not reassigned, so the text shown uses whatever log already
                    // held, which may be null.
                    base.ParseCheck();
                    break;
            }
            // ----------------------------------
            // ----------------------------------
            // ここから下は自前の処理を書いて下さい
            engine.UiManager.SystemText.text = log + " is Checked at " + System.DateTime.Now.ToString();
            // ----------------------------------
        }
    }

}
