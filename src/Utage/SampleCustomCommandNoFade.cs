using UnityEngine;

namespace Utage
{
    /// <summary>
    /// レイヤー設定のカスタムコマンドを登録する
    /// 注意：[AdvEngine(GameobjectName)]にアタッチさせるべし。
    /// </summary>
    public class SampleCustomCommandNoFade : AdvCustomCommandManager
    {
        /// <summary>
        /// カスタムコマンドの登録
        /// </summary>
        public override void OnBootInit()
        {
            base.OnBootInit();
            //独自定義したカスタムコマンドのパーサーを登録する
            this.AddCustomParser("layer", this.CreateCustomCommand);
#if UNITY_EDITOR
            // Editor上では、ADVの文法ヘルプを表示するためにカスタムコマンドのIDを登録しておく
            EngineControl.AddCustomCommandIdWhenEditor("layer");
#endif
        }
        public void OnDestroy()
        {
            this.RemoveCustomParser("layer");
#if UNITY_EDITOR
            EngineControl.RemoveCustomCommandIdWhenEditor("layer");
#endif
            base.OnDestroy();
        }

        /// <summary>
        /// 登録したカスタムコマンドの削除
        /// </summary>
        public override void OnClear()
        {
            base.OnClear();
            this.RemoveCustomParser("layer");
#if UNITY_EDITOR
            EngineControl.RemoveCustomCommandIdWhenEditor("layer");
#endif
        }

        /// <summary>
        /// 本に書かれたコマンド ⇒ Row ⇒ カスタムコマンドクラスへの引き渡し
        /// </summary>
        /// <param name="row">本⇒行</param>
        /// <param name="dataManager">アドベンチャーゲームエンジンデータ管理クラス</param>
        /// <param name="command">生成したコマンド</param>
        public void CreateCustomCommand(string id, StringGridRow row, AdvSettingDataManager dataManager, ref AdvCommand command)
        {
            //本⇒行⇒case"layer":以下の処理を走らせる。
            switch (id)
            {
                case "layer":
                    command = new AdvCustomCommandSetLayerSetting();
                    break;

                default:
                    break;
            }
        }

    }
}
