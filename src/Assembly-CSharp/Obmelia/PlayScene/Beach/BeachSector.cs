/*
 * Abstract base for beach sectors that stores the owning Beach and this sector's SectorID, set by
 * Init before the base Sector initialization runs.
 */
#nullable enable
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

using static Obmelia.PlayScene.Beach.FishingSector.BeachFishingSector;

namespace Obmelia.PlayScene.Beach
{
    public abstract partial class BeachSector : Sector, IInitializable<Beach, SectorID>
    {
        public Beach _beach;
        public SectorID _sectorID;

        public virtual void Init(Beach beach, SectorID sectorID)
        {
            _beach = beach;
            _sectorID = sectorID;
            base.Init();
        }
    }
}
