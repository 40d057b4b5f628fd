/*
 * Base for store sectors: Init stores the owning ConvenienceStore in _convenienceStore before
 * running InitSpotObjects, so subclasses that call base.Init first have the store reference in
 * place.
 */
using Cysharp.Threading.Tasks;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia.PlayScene.ConvenienceStore
{
    public abstract partial class ConvenienceStoreSector : Sector, IInitializable<ConvenienceStore>
    {
        public ConvenienceStore _convenienceStore;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Init(ConvenienceStore convenienceStore)
        {
            _convenienceStore = convenienceStore;

            InitSpotObjects();
        }
    }
}
