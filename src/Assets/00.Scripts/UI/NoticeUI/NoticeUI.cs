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
        public readonly List<string> WaitingNoticeTexts = new();

        public void Init()
        {
        }
        
        public async void ShowNotice(string noticeText, float duration = 2f)
        {
        }
        
        public void ShowNoticeUI()
        {
        }
        
        public void HideNoticeUI()
        {
        }
    }
}
