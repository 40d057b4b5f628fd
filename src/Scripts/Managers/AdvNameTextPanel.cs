using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia
{
    // 名前パネル
    public class AdvNameTextPanel : MonoBehaviour
    {
        // 名前パネルのゲームオブジェクト
        [SerializeField] public GameObject _panelGameObject;

        // 名前パネルを更新
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdatePanel(Utage.AdvMessageWindow messageWindow)
        {
            // 名前の表示テキストに変化があった場合
            if (messageWindow.TextName.Text != _panelGameObject.name)
            {
                // 名前パネルのゲームオブジェクトを無効化 or 有効化
                _panelGameObject.SetActive(messageWindow.TextName.Text.Length > 0);
                // 無効化/有効化に失敗していた場合メソッド終了
                if (_panelGameObject.activeSelf != (messageWindow.TextName.Text.Length > 0)) return;
                // ゲームオブジェクト名を名前テキストに更新（表示は変わらず、処理用）
                _panelGameObject.name = messageWindow.TextName.Text;
            }
        }
    }
}
