/*
 * Bathroom chair spot object whose IsSomebodyInside reports true when either OperateNPC.npcIdle1
 * or OperateNPC.npcIdle3 is set, reading both flags on every access.
 */
using Obmelia.GameSystem;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.BathRoom
{
    [AddComponentMenu("HomeBathRoomChair")]
    public class Chair : SpotObject, IInitializable
    {
        #region Properties
        public bool IsSomebodyInside
        {
            get
            {
                return OperateNPC.npcIdle1 || OperateNPC.npcIdle3;
            }
        }
        #endregion

        #region Core
        public void Init()
        {
        }
        #endregion

        #region Show and Hide
        public override void Show(){}
        #endregion

    }
}
