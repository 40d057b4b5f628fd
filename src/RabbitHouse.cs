/*
 * When the MioHome skin matches the RabbitHouse set point, shrinks the Spine transform to a tenth
 * on each call and sets RenderScale to 1.57.
 */
using DG.Tweening;
using MPack;
using TR0Framework;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MioHome.MioRoom
{
    public partial class RabbitHouse : SpotObject
    {
        public override void Show()
        {
            if (GetSkinID(SpotID.MioHome) != (int)MioHomeMioRoom.SetPointID.RabbitHouse) return;

            _spine.transform.localScale *= 0.1f;
            RenderScale = 1.57f;
        }
    }
}
