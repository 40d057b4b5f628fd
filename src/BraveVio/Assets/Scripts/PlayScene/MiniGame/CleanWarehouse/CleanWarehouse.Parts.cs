using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.CleanWarehouse
{
    public partial class CleanWarehouse
    {
        public RectTransform RectTransform => transform as RectTransform;
    }
}
