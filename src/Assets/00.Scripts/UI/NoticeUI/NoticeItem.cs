using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class NoticeItem : MonoBehaviour
    {
        [SerializeField]
        public CanvasGroup _canvasGroup;
        [SerializeField]
        public RectTransform _rectTransform;
        [SerializeField]
        public UnityEngine.UI.Text _text;

        public Sequence _sequence;

        public UniTask Show(string message, float duration)
        {
            return default;
        }
        
        public void Hide()
        {
        }
    }
}
