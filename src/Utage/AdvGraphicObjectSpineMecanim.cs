/*
 * Spine Mecanim graphic for the ADV graphic system. It applies sorting, effect colour and resource
 * changes to its SkeletonMecanim and plays animations asked for by custom commands.
 * ChangeResourceOnDrawSub runs Setup, waits two frames for the skeleton to pick up the change,
 * then reinitializes it. PlayAnimation plays a name only if it appears both in spineAnimationDatas
 * and in the skeleton data, and returns the skeleton's result, which the Spine animation command
 * uses as its wait time.
 */
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Event = Spine.Event;

namespace Utage
{

    /// <summary>
    /// スパインの制御クラス.
    /// </summary>
    [AddComponentMenu("Utage/ADV/Internal/GraphicObject/Spine/AdvGraphicObjectSpineMecanim")]
    public partial class AdvGraphicObjectSpineMecanim : MonoBehaviour, IAdvGraphicObjectCustom, IAdvGraphicObjectSpine
    {
        /// <summary>
        /// アニメーションの設定
        /// </summary>
        [SerializeField] public List<SpineAnimationData> spineAnimationDatas = default;

        /// <summary>
        /// スケルトン
        /// </summary>
        public SkeletonMecanim skeletonMecanim = default;

        /// <summary>
        /// スケルトン
        /// </summary>
        public SkeletonMecanim SkeletonMecanim => this.skeletonMecanim;

        /// <summary>
        /// 親の先端グラフィックオブジェクト
        /// </summary>
        public AdvGraphicObjectCustom advObj = default;

        /// <summary>
        /// 親の先端グラフィックオブジェクト
        /// </summary>
        public AdvGraphicObjectCustom AdvObj => this.advObj;


        /// <summary>
        /// グラフィックの画像を変更（差分の変更）が通知されると、非同期で呼ばれる
        /// </summary>
        public async void ChangeResourceOnDrawSub(AdvGraphicInfo graphic)
        {
            // Being async void, this cannot be awaited, so the reinitialization happens two frames
            // after the call returns to its caller.
            Setup(graphic);

            //スケルトンに反映させるために1フレーム待つ
            await UniTask.NextFrame();

            await UniTask.NextFrame();

            //StateMachineのスケルトンに再設定する。
            skeletonMecanim.Initialize(true);
        }

        /// <summary>
        /// 自身のSortingOrderを変更
        /// </summary>
        public void SetSortingOrder(int sortingOrder, string sortingLayerName)
        {
            // With no MeshRenderer on the skeleton's object, the call changes nothing.
            MeshRenderer meshRenderer = skeletonMecanim.GetComponent<MeshRenderer>();

            if (null != meshRenderer)
            {
                meshRenderer.sortingOrder = sortingOrder;
                meshRenderer.sortingLayerName = sortingLayerName;
            }
        }


        /// <summary>
        /// 表示時の調整の待ち関数
        /// </summary>
        public async UniTask SetAlignment(Alignment alignment, AdvGraphicInfo graphic)
        {
            //RectTransformを使っている場合は1フレーム待つ
            if (null != graphic.RectTransform)
            {
                // Yields one frame only when the graphic has a RectTransform; otherwise it
                // finishes at once.
                await UniTask.Yield();
            }
        }


        /// <summary>
        /// エフェクトカラーが変わったら
        /// </summary>
        /// <param name="color">エフェクトのカラー情報</param>
        public void OnEffectColorsChange(AdvEffectColor color)
        {
            // Only the additive colour of the effect is applied to the skeleton.
            SkeletonMecanim.Skeleton.SetColor(color.ColorAdd);
        }

        /// <summary>
        /// Graphicアニメーションを再生する
        /// </summary>
        /// <param name="data">カスタムコマンドのアニメ設定</param>
        /// <returns></returns>
        public float PlayAnimation(AdvCustomCommandSpineAnimationData data)
        {
            // Skeleton data is fetched with the quiet flag set to true.
            Spine.SkeletonData skeletonData = skeletonMecanim.skeletonDataAsset.GetSkeletonData(true);
            Spine.Animation animation = null;

            //設定に登録されているアニメーションのみ再生する
            if (null != spineAnimationDatas.Find(spineAnimationData => spineAnimationData.name == data.animationName))
            {
                // A registered name with no matching animation in the skeleton data also leaves
                // animation null, and null is then passed on to the skeleton's PlayAnimation, as
                // it is for an unregistered name.
                animation = skeletonData.Animations.Find(anim => anim.Name == data.animationName);
            }
            return skeletonMecanim.Skeleton.PlayAnimation(animation, data.layer, data.speed, data.trans);
        }
    }
}
