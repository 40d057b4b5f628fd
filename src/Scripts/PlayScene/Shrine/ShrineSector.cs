/*
 * Holds the shrine and sector ID that every shrine sector is given when Init is called.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Shrine
{
    public abstract partial class ShrineSector : Sector, IInitializable<Shrine, SectorID>
    {
        public Shrine _shrine;
        public SectorID _sectorID;

        /// <summary>
        /// 初期化
        /// </summary>
        public virtual void Init(Shrine shrine, SectorID sectorID)
        {
            // Subclasses that override Init can keep these assignments by calling the base
            // version.
            this._shrine = shrine;
            this._sectorID = sectorID;
        }
    }
}
