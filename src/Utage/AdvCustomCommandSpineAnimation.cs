/*
 * Plays a Spine animation on every character that matches a name, and holds the command for the
 * longest of them. DoCommand falls back to currentCharacter.Summary when no name is set and builds
 * the animation settings. For each character whose child graphic implements
 * IAdvGraphicObjectSpine, it calls PlayAnimation and keeps the largest end time plus boot time in
 * _waitEndTime. Wait then checks boot loading, that end time against Time.time, and the core's
 * loading state, in that order.
 */
using UnityEngine;

namespace Utage
{
    /// <summary>
    /// スパインアニメのカスタムコマンド
    /// </summary>
    public partial class AdvCustomCommandSpineAnimation : AdvCustomCommand
    {
        /// <summary>
        /// 対象のキャラクター名
        /// </summary>
        public string spriteName;

        /// <summary>
        /// アニメーションの設定
        /// </summary>
        public AdvCustomCommandSpineAnimationData data;

        /// <summary>
        /// アニメーションの待ち設定
        /// </summary>
        public AdvCommandWaitType _waitType;

        /// <summary>
        /// 再生終了時間
        /// </summary>
        public float _waitEndTime;

        /// <summary>
        /// 主なコマンドの処理
        /// </summary>
        public override void DoCommand(AdvEngine engine)
        {
            // A null or empty spriteName targets the current character.
            if (string.IsNullOrEmpty(spriteName))
            {
                spriteName = currentCharacter.Summary;
            }
            data = new AdvCustomCommandSpineAnimationData(engine.SystemSaveData, this, engine);

            foreach (var character in engine.CharacterManager.GetCharacters(spriteName))
            {
                if (character.Graphic.ChildGraphicObject == null)
                {
                    Debug.LogError("AdvCustomCommandSpineAnimation character.Graphic.ChildGraphicObject3D == null");
                    continue;
                }

                IAdvGraphicObjectSpine graphicObjectSpine = character.Graphic.ChildGraphicObject as IAdvGraphicObjectSpine;
                if (graphicObjectSpine == null)
                {
                    // Characters whose child graphic is not a Spine graphic are skipped without a
                    // log.
                    continue;
                }
                // The returned time plus the graphic's BootTime is kept only if it beats the
                // maximum so far. For example, 1.5 and 0.5 give 2, which replaces a stored 1.8.
                float time = graphicObjectSpine.PlayAnimation(data);
                float j = time + character.Graphic.BootTime;
                if (_waitEndTime < j)
                {
                    _waitEndTime = j;
                }
            }
        }

        /// <summary>
        /// コマンド終了時に待つか?
        /// </summary>
        public override bool Wait(AdvEngine engine)
        {
            if (engine.IsWaitBootLoading) return true;

            // Waits while the engine's boot-loading check holds and Time.time has not reached
            // _waitEndTime.
            if (IsWaitAdvCommandWaitBootLoading(engine) && Time.time < _waitEndTime) return true;

            BaseCore core = engine.GetComponent<BaseCore>();
            // Last, a non-async animation keeps waiting while BaseCore reports loading; this needs
            // a BaseCore beside the engine.
            return data.async == false && core.IsNowLoading;
        }
    }
}
