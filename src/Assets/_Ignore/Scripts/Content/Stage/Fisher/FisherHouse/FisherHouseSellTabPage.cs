/*
 * A tab page that holds the sell-tab info panel and receives tab notifications through ITabPage.
 */
using Obmelia.PlayScene.Content.Fishing;
using Gpm.Ui;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class FisherHouseSellTabPage : MonoBehaviour, ITabPage
    {
        [SerializeField] public FisherHouseSellTabInfo _info;

        public void Notify(Tab tab)
        {
        }
    }
}
