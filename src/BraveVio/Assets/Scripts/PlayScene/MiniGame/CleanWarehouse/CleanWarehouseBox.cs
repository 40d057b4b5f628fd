/*
 * Relays pointer hover to CleanWarehouse: enter sets the on-box flag true and exit sets it false.
 * MiniGameLogic reads that flag to pick between shrinking the held piece into the box and sending
 * it back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanWarehouse
{
    public class CleanWarehouseBox : MonoBehaviour, IInitializable<CleanWarehouse>, IPointerEnterHandler, IPointerExitHandler
    {
        public CleanWarehouse _cleanWarehouse;

        public void Init(CleanWarehouse cleanWarehouse)
        {
            _cleanWarehouse = cleanWarehouse;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _cleanWarehouse.SetIsOnBox(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _cleanWarehouse.SetIsOnBox(false);
        }
    }
}
