/*
 * Tab header label. After Init binds it to a shop and a tab ID, ApplyLocalizeData waits one frame
 * and writes the shop's name for that tab into its text.
 */
using Cysharp.Threading.Tasks;
using Gpm.Ui;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public class ShopTab : MonoBehaviour, IInitializable<ShopBase, int>, ILocalizable
    {
        [SerializeField] public Text _text;

        public ShopBase _shop;
        public int _tabID;

        //[------------------------]
        //[          Init          ]
        //[------------------------]
        #region INIT
        public void Init(ShopBase shop, int tabID)
        {
            _shop = shop;
            // ShopUI passes the tab's own serialized ID back in here, so the inspector value
            // selects the name.
            _tabID = tabID;
        }
        #endregion INIT

        public async UniTask ApplyLocalizeData()
        {
            await UniTask.Yield();

            L.RefreshTexts(_text, (text) =>
            {
                text.text = _shop.GetTabName(_tabID);
            });
        }
    }
}
