using System.Collections;
using System.Collections.Generic;
using Obmelia;
using UnityEngine;
using Utage;

namespace Obmelia
{
    // ギャラリーで見る一覧のUIの全ての項目を管理するビュー
    public class GalleryView : UguiView
    {
        [UnityEngine.Serialization.FormerlySerializedAs("categoryGirdPage")]
        public UguiCategoryGridPage categoryGridPage; // カテゴリーのUI
        public AdvEngine engine;
        // ギャラリーのデータのリスト
        public List<AdvSceneGallerySettingData> itemDataList;
        // エンジン
        public AdvEngine Engine
        {
            get
            {
                return engine;
            }
        }

        public void OnEnable()
        {
        }

        // 開かれる時の処理
        public void OnOpen()
        {
        }

        public IEnumerator CoWaitOpen()
        {
            yield return null;
        }

        // 閉じる時の処理
        public void OnClose()
        {
        }

        // 現在のカテゴリーを開く
        public void OpenCurrentCategory(UguiCategoryGridPage categoryGridPage)
        {
        }

        // アイテムの生成
        public void CreateItem(UnityEngine.GameObject go, int index)
        {
        }

        // ギャラリーのアイテムが押されたとき
        public void OnGalleryItemClick(UtageUguiSceneGalleryItem item)
        {
        }
    }
}
