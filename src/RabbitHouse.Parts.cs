using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.MioHome.MioRoom
{
    // The rabbit's house in Mio's room: it shows the rabbit (its rabbit-house skin) once the rabbit was found
    public partial class RabbitHouse
    {
        [SerializeField] public SkeletonAnimation _spine;

        public float RenderScale
        {
            get => transform.localScale.x;
            set => transform.localScale = new Vector3(value, value, 1f);
        }

        public int GetSkinID(SpotID spotID) =>
            spotID == SpotID.MioHome && MissionManager.Instance.HasFinished(MissionID.Mio_Find_Rabbit_2) ? (int)MioHomeMioRoom.SetPointID.RabbitHouse : 0;
    }
}
