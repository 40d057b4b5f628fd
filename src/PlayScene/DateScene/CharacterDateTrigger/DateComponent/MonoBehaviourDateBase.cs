/*
 * Shared base for date components: each subclass supplies the character, prompt text and dialogue,
 * and may override cost, favor gain, availability and Play. Init stores the DateID that Complete
 * later writes to save data as read. Unless overridden, a date can be set and played, costs 10000
 * and gains 100.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.Audio;
using Obmelia.PlayScene.Date;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Obmelia.PlayScene.Date
{
    /// <summary>
    /// デートの抽象クラス
    /// </summary>
    public abstract partial class MonoBehaviourDateBase : MonoBehaviour, IDate, IInitializable<DateID>
    {
        #region DateID
        /// <summary>
        /// Holds the enum's default until Init runs, so Complete records whatever value is here at
        /// that time.
        /// </summary>
        public DateID DateID;
        #endregion

        #region キャラクタ情報
        public string HalfBody => "Halfbody";
        #endregion

        #region 抽象プロパティ
        public abstract CharacterID DateCharacter { get; }
        public abstract string AskPopupMessage { get; }// スキップ可能ボタンで選べる場合にこのメッセージが出る
        public abstract List<DialogueData> DialogueDatas { get; }

        // ダイアログデータ
        #endregion

        #region 状態プロパティ
        public virtual string Name { get => DialogueCreater.DATA.InfoName; }
        public virtual bool CanSet { get; } = true;
        public virtual bool CanPlay { get; } = true;
        public virtual string CannotPlayReason { get; } = "未定";
        public virtual int NeedGold { get; } = 10000;
        public virtual int IncreaseFavor { get; } = 100;
        #endregion


        /// <summary>
        /// DateIDを登録する処理
        /// </summary>
        public void Init(DateID dateID)
        {
            DateID = dateID;
        }

        public virtual bool Activate() => true;



        public virtual bool Deactivate() => true;

        /// <summary>
        /// リソースを使うかどうかのフラグ
        /// </summary>
        public virtual async UniTask<bool> Complete()
        {
            // 既読
            await SaveDataDateInfo.Set_Date(DateID);

            // Complete always returns true, after the save and a one-second wait.
            await UniTask.Delay(1000);

            return true;
        }

        public virtual UniTask Play() => PlayDefault();
    }
}
