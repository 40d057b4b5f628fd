using System;
using Obmelia;
using Utage;

namespace Obmelia
{
    // 立ち絵ギャラリーから見るときの項目
    public class GallerySlot : UtageUguiSceneGalleryItem
    {
        [UnityEngine.SerializeField]
        public UnityEngine.GameObject _openPanel; // 見ることができる状態のときに表示するパネル
        [UnityEngine.SerializeField]
        public UnityEngine.GameObject _lockPanel; // 見ることができない状態のときに表示するパネル

        // 初期化
        public override void Init(AdvSceneGallerySettingData data, System.Action<UtageUguiSceneGalleryItem> ButtonClickedEvent, AdvSystemSaveData saveData)
        {
        }
    }
}
