using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class FisherHouseUI
    {
        // The fisherman's looks by the state of the fishing ground: sick, poor fish, good day, all caught, night opening
        [SerializeField] public Sprite _image1, _image2, _image3, _image4, _image5;

        // Starts on the first tab
        public void Init()
        {
            if (_tabController != null && _tabController.Tabs.Count > 0) _tabController.Select(_tabController.Tabs[0]);
        }
    }
}
