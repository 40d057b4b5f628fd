/*
 * Shows short text notices as pooled items under one panel. ShowNotice starts a notice only while
 * fewer than MaxNoticeItemCount are running, and queues the other texts. When a notice finishes,
 * it goes back to the pool and the oldest waiting text starts, so queued texts come out first in,
 * first out. ShowUI opens the panel first; HideUI drops the queue, hides the running notices and
 * closes the panel.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class NoticeUI : MonoBehaviour, IInitializable
    {
        [SerializeField]
        public GameObject _noticePanel;
        [SerializeField]
        public Transform _noticeParent;
        [SerializeField]
        public Transform _noticePoolParent;
        [SerializeField]
        public NoticeItem _noticeItemPrefab;

        public const int MaxNoticeItemCount = 9;

        public readonly ObjectPool<NoticeItem> NoticeItemPool = new();
        public readonly List<NoticeItem> ActiveNoticeItems = new(MaxNoticeItemCount);
        /// <summary>
        /// Only the texts are queued, so a waiting notice does not keep the duration it was
        /// requested with.
        /// </summary>
        public readonly List<string> WaitingNoticeTexts = new();

        public void Init()
        {
            NoticeItemPool.Init(_noticeItemPrefab, _noticeParent, _noticePoolParent);
        }
        
        // At most MaxNoticeItemCount notices at once; the others wait for a free place
        public async void ShowNotice(string noticeText, float duration = 2f)
        {
            if (ActiveNoticeItems.Count >= MaxNoticeItemCount)
            {
                WaitingNoticeTexts.Add(noticeText);
                return;
            }

            var item = NoticeItemPool.Get(_noticeItemPrefab, _noticeParent);
            ActiveNoticeItems.Add(item);
            await item.Show(noticeText, duration);
            ActiveNoticeItems.Remove(item);
            NoticeItemPool.ReturnObject(item);

            if (WaitingNoticeTexts.Count > 0)
            {
                var next = WaitingNoticeTexts[0];
                WaitingNoticeTexts.RemoveAt(0);
                // The queued text takes the duration of the notice that just ended; it is started
                // without awaiting, so this call returns now.
                ShowNotice(next, duration);
            }
        }
        
        public void ShowNoticeUI()
        {
            _noticePanel.SetActive(true);
        }
        
        public void HideNoticeUI()
        {
            _noticePanel.SetActive(false);
        }

        public void ShowUI(string noticeText, float duration)
        {
            ShowNoticeUI();
            ShowNotice(noticeText, duration);
        }

        public void HideUI()
        {
            WaitingNoticeTexts.Clear();
            // The copy lets the loop go over the notices while the list is cleared afterwards.
            foreach (var item in ActiveNoticeItems.ToArray())
            {
                item.Hide();
                NoticeItemPool.ReturnObject(item);
            }
            ActiveNoticeItems.Clear();
            HideNoticeUI();
        }

        // Notices are handed in already localized
        public UniTask ApplyLocalizeData() => UniTask.CompletedTask;
    }
}
