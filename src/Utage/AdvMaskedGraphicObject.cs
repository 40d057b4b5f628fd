using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Utage
{
    /// <summary>
    /// グレイアウトのみ対応
    /// </summary>
    [AddComponentMenu("Utage/ADV/Internal/AdvMaskedGraphicObject")]
    public class AdvMaskedGraphicObject : MonoBehaviour, IAdvGraphicObjectCustom
    {
        /// <summary>
        /// グループ制差分比較用
        /// </summary>
        public CanvasGroup CanvasGroup = default;

        /// <summary>
        /// グレイアウト用
        /// </summary>
        public Graphic Graphic = default;
        /// <summary>親の先端グラフィックオブジェクト</summary>
        public AdvGraphicObjectCustom advObj = default;


        /// <summary>親の先端グラフィックオブジェクト</summary>
        public AdvGraphicObjectCustom AdvObj => this.advObj;


        /// <summary>
        /// グラフィックの画像を変更（差分の変更）
        /// </summary>
        public void ChangeResourceOnDrawSub(AdvGraphicInfo graphic)
        {
        }

        /// <summary>
        /// Color change at effect display
        /// </summary>
        /// <param name="color">effect color data</param>
        public void OnEffectColorsChange(AdvEffectColor color)
        {
        }
    }
}
