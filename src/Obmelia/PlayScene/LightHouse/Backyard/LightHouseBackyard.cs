/*
 * The lighthouse's backyard sector. Serialized fields hold its set points, farm handler, sortable,
 * spot, shining and treasure objects, fade renderers and outside move point. Entering is always
 * allowed, and Enter and Exit finish at once with true. The name, set points, character set point
 * and enter and exit sequences all come back null, and the init, subscribe, play-data and refresh
 * calls do nothing.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.Serialization;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using Debug = UnityEngine.Debug;
using Ease = DG.Tweening.Ease;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public class LightHouseBackyard : LightHouseSector, IHaveEnterCondition, ISubscriber, IPlayDataApply, ITimelyRefresh
    {
        [SerializeField]
        public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space]
        [SerializeField]
        public FarmHandler _farmHandler;
        [Space]
        [SerializeField]
        public List<SortingGroup> _sortableObjects;
        [SerializeField]
        public List<SpotObject> _spotObjects;
        [SerializeField]
        public List<ShiningObjectBase> _shiningObjects;
        [SerializeField]
        public List<TreasureObject> _treasureObjects;
        [SerializeField] 
        public List<SpriteRenderer> _fadeRenderers;
        
        [Space]
        [SerializeField]
        public MovePoint _outsideMovePoint;
        public Sequence _sequence;

        #region LightHouseScene Interface
        public override string Name => null;
        public override IReadOnlyDictionary<int, Transform> SetPoints => null;
        #endregion

        #region LightHouseSector Interface
        public override void Init(LightHouse lightHouse, SectorID sectorID)
        { }
        #endregion
        
        #region ISubscriber Interface
        public void SubscribeObserver()
        { }
        #endregion
        
        #region IPlayDataApply Interface
        public void ApplyPlayData()
        { }
        #endregion
        
        #region IHaveEnterCondition Interface
        public bool CanEnter()
            => true;
        /// <summary>
        /// CanEnter always returns true, so no reason is produced and this returns null.
        /// </summary>
        public string CannotEnterReason()
            => null;
        #endregion
        
        #region LightHouseSector Interface
        public override Transform GetCharacterSetPoint(int setPointID)
            => null;
        /// <summary>
        /// There is no await, so the returned task is already complete with true.
        /// </summary>
        public override async UniTask<bool> Enter()
        {
            return true;
        }
        public override async UniTask<bool> Exit()
        {
            return true;
        }
        #endregion
        
        #region ITimelyRefresh Interface
        public readonly List<ITimelyRefresh> TimelyRefreshes;

        public void RefreshTimely()
        { }
        #endregion
        
        #region 1_Animation

        public Sequence CreateEnterSequence()
        {
            // Sequence is a class, so default is null and callers get no tween.
            return default;
        }

        public Sequence CreateExitSequence()
        {
            return default;
        }

        #endregion

    }
}
