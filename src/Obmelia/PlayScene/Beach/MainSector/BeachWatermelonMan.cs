/*
 * A spot object whose visibility depends on item 028 having been used at least once, and whose
 * interactability follows the see-watermelon-man beach flag; both are recalculated on Show and
 * each timely tick.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachWatermelonMan : SpotObject, ITimelyRefresh
    {
        public override void Show()
        {
            RefreshTimely();
        }
        
        public void RefreshTimely()
        {
            // Keeps the running refresh in TimeTask; the local function does the work.
            TimeTask = RefreshAwait();
            
            return;
            async UniTaskVoid RefreshAwait()
            {
                bool isReady = DataManager.Instance.Item.UseItemCount(ItemID.Item_028) >= 1;
                     
                Interactable = GameManager.Instance.Total.IntroChecker.GetIFlag
                    ((int)IntroType.Play_030_Beach, (int)BeachFlagID.SeeWatermelonMan);
                     
                // Visibility comes from isReady, not from Interactable, so the man can appear
                // without being interactable.
                await base.Show(isReady);
             }
        }
    }
}
