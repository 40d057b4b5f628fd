/*
 * Base type for the home's rooms; Init stores the owning MioHome.
 */
using UnityEngine;

namespace Obmelia.PlayScene.MioHome
{
    public abstract partial class MioHomeRoom : Sector, IInitializable<MioHome>
    {
        public MioHome _mioHome;
        
        public virtual void Init(MioHome mioHome) => _mioHome = mioHome;
    }
}
