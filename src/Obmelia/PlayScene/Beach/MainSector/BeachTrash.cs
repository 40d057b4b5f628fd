/*
 * Keeps a beach trash spot out of sight once its cleaning reports completion. Init must run before
 * Show, because Show reads the cleaning object passed in.
 */
using Obmelia.Common;
using Obmelia.PlayScene.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachTrash : SpotObject, IInitializable<int, BeachCleaning>
    {
        public BeachCleaning _cleaning;
        public int _hideCleanCount;

        public void Init(int hideCleanCount, BeachCleaning cleaning)
        {
            _hideCleanCount = hideCleanCount;
            _cleaning = cleaning;
        }

        public override void Show()
        {
            // Hiding first means that when cleaning is complete the trash ends up hidden, whatever
            // state it was in before.
            Hide();
            if (_cleaning.CleanCompleted)
            {
                return;
            }
            base.Show();
        }
    }
}
