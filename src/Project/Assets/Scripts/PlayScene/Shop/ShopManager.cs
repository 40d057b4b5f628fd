using Obmelia.PlayScene.Shop;
using Obmelia.PlayScene.Shop.ConvenienceStore;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The play scene's shops and the bread seal gacha: sets them up, keeps their gold texts current and restocks the store each day
    public class ShopManager : MonoBehaviourSingleton<ShopManager>, IInitializable, ISubscriber, IDailyProcess
    {
        [SerializeField] public ConvenienceStoreShop _convenienceStore;
        [SerializeField] public Shop.FisherHouse.FisherHouse _fisherHouse;
        [SerializeField] public Content.SealGacha _sealGacha;

        public static ShopManager Inst => Instance;
        public ConvenienceStoreShop ConvenienceStore => _convenienceStore;
        public Shop.FisherHouse.FisherHouse FisherHouse => _fisherHouse;

        public void Init()
        {
            GameDefine.Reset();
            _convenienceStore._baseBuyTabShopItems = GameDefine.BaseBuyItems();
            _convenienceStore.Init(ShopID.Convenience);
            _fisherHouse.Init(ShopID.FisherHouse);
            _sealGacha.Init(ContentID.SealGacha);
            _sealGacha._sealGachaUI.Init(_sealGacha);
        }

        public void SubscribeObserver()
        {
            _convenienceStore.SubscribeObserver();
            _fisherHouse.SubscribeObserver();
            CostManager.Instance.OnCostAmountModified(CostID.Gold).Subscribe(new Observer<CostAmountModifyData> { _name = nameof(ShopManager), _action = data =>
            {
                _convenienceStore.MainGoldModel.Publish(data.CostAmount);
                _convenienceStore.OnCostAmountModified(data);
                _fisherHouse.UpdateGoldText(data);
            } });
        }

        public void DailyProcess()
        {
            GameDefine.Reset();
            _convenienceStore._baseBuyTabShopItems = GameDefine.BaseBuyItems();
            _convenienceStore.Init(ShopID.Convenience);
            _convenienceStore.ResetSubscribe();   // its lists show the new stock: sold-out marks go, the goods can be chosen again
        }
    }
}
