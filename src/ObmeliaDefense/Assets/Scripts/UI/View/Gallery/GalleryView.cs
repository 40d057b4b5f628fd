/*
 * Lists gallery scenes as slots in a grid. OnOpen starts a coroutine that waits for the scenario
 * engine's boot loading to finish. It then keeps only the scenes whose category is a key of
 * Constants.GalleryDicSetting and fills the grid by reusing children and cloning the first slot,
 * binding each slot to its scene. A click on an open slot looks up the event ID for its category
 * and plays it through whichever scene handler is present.
 */
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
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
                // Unity's bool test makes an unassigned or destroyed engine fall back to the
                // scenario manager's engine.
                return engine ? engine : ScenarioManager.Instance?.Engine;
            }
        }

        public void OnEnable()
        {
        }

        // 開かれる時の処理
        public void OnOpen()
        {
            // Stops a wait left from an earlier open, so only one listing runs at a time.
            StopAllCoroutines();
            StartCoroutine(CoWaitOpen());
        }

        // Waits for the scenario engine's boot, then lists the scenes
        public IEnumerator CoWaitOpen()
        {
            while (Engine != null && Engine.IsWaitBootLoading) yield return null;
            // With no engine the wait ends at once, and the grid gets an empty list.
            OpenCurrentCategory(categoryGridPage);
        }

        // 閉じる時の処理
        public void OnClose()
        {
            // A close before boot loading ends cancels the pending listing.
            StopAllCoroutines();
        }

        // 現在のカテゴリーを開く: one slot per gallery scene that replays an event (the first slot is the template)
        public void OpenCurrentCategory(UguiCategoryGridPage categoryGridPage)
        {
            // With no engine nothing is listed, so CreateItem can assume Engine is set whenever an
            // item exists.
            itemDataList = Engine == null ? new List<AdvSceneGallerySettingData>()
                : Engine.DataManager.SettingDataManager.Scenes.List.FindAll(data => data.Category != null && Constants.GalleryDicSetting.ContainsKey(data.Category));
            var grid = categoryGridPage.transform;
            var template = grid.GetComponentInChildren<GallerySlot>(true);
            if (template == null) return;
            // The bound is reread on each pass as clones are added. With 5 scenes and 3 children,
            // children 0 to 2 are reused and 2 clones are made. With 2 scenes and 4 children,
            // children 2 and 3 are hidden.
            for (int i = 0; i < Mathf.Max(itemDataList.Count, grid.childCount); i++)
            {
                // Every child is expected to hold a GallerySlot, since CreateItem fetches one from
                // it.
                var go = i < grid.childCount ? grid.GetChild(i).gameObject : Instantiate(template.gameObject, grid);
                go.SetActive(i < itemDataList.Count);
                if (i < itemDataList.Count) CreateItem(go, i);
            }
        }

        // アイテムの生成
        public void CreateItem(UnityEngine.GameObject go, int index)
        {
            var data = itemDataList[index];
            go.name = data.ScenarioLabel;
            go.GetComponent<GallerySlot>().Init(data, OnGalleryItemClick, Engine.SystemSaveData);
        }

        // ギャラリーのアイテムが押されたとき: a locked scene is not played
        public void OnGalleryItemClick(UtageUguiSceneGalleryItem item)
        {
            // A click is dropped when the slot is locked or when its category has no event ID.
            if (item is GallerySlot { IsOpen: false } || !Constants.GalleryDicSetting.TryGetValue(item.Data.Category, out var eventID)) return;
            // read to its end, the replay goes back to the gallery (as PlaySceneHandler.EventCheck after its event)
            if (GallerySceneHandler.Instance != null) GallerySceneHandler.Instance.PlayGallery(eventID)
                .ContinueWith(() => SceneChangerContainer.Instance.ChangeScene(Constants.SceneIndex.GALLERY_SCENE)).Forget();
            else if (Obmelia.PlayScene.EventManager.Instance != null) Obmelia.PlayScene.EventManager.Instance.PlayGallery(eventID).Forget();
        }
    }
}
