/*
 * A spot object that stays hidden until the tattoo-area flag of the Chungsim intro is set; after
 * that Show starts a time-based show, and only one runs at a time.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachTattooGuy : SpotObject, IInitializable, ITimelyRefresh
    {
        public void Init()
        {
            RefreshTimely();
        }
        
        public override void Show()
        {
            // A running TimeTask blocks a second one from starting.
            if (TimeTask != null) 
                return;

            if (Interactable)
                TimeTask = TimeBasedShow((int)IntroType.Town_032_6_Chungsim);
            else
                Hide();
        }
        
        public void RefreshTimely()
        {
            // Reads the flag on each timely tick, so the guy appears on the next Show after the
            // flag is set.
            Interactable = GameManager.Instance.Total.IntroChecker.GetIFlag
            (
                (int)IntroType.Town_032_6_Chungsim, 
                (int)ChungsimFlagID.ChungsimTattooAreaSee
            );
        }
    }
}
