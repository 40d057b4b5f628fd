using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Utage;

namespace Obmelia
{
    // 立ち絵ギャラリー
    public class GalleryUI : ClosableUI, IInitializable, ILocalizable
    {
        [UnityEngine.SerializeField]
        public UnityEngine.CanvasGroup _canvasGroup; // ギャラリー全体のキャンバスグループ
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _titleText; // タイトルテキスト
        [UnityEngine.SerializeField]
        [UnityEngine.Space]
        public GalleryView _view; // ギャラリー一覧のUI全体

        public DG.Tweening.Sequence _sequence;

        // 初期化
        public void Init()
        {
        }

        // ローカライズデータを適用
        public async UniTask ApplyLocalizeData()
        {
        }

        // UIを開く
        public override async UniTask OpenUI()
        {
        }

        // UIを閉じる
        public override async UniTask CloseUI()
        {
        }
    }
}
