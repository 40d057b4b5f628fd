using UnityEngine;

namespace Utage
{
    /// <summary>
    /// 3Dプレハブ用とりあえず処理が走るかの確認用
    /// </summary>
    public class Sample3DPrefabColorChange : MonoBehaviour, IAdvGraphicObject3DPrefabEffectColorChanged
    {
        /// <summary>
        /// エフェクトカラーが変わったら
        /// </summary>
        /// <param name="color">エフェクトのカラー情報</param>
        public void OnEffectColorsChange(AdvEffectColor color)
        {
            //何もしない
        }
    }
}
