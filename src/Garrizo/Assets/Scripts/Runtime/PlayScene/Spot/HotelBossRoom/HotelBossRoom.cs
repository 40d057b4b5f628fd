/*
 * Hotel sector for the boss room, reporting floor 2F, with set points taken from a serialized map
 * keyed by SetPointID. Init runs the base initialization and ApplyPlayData, then initializes each
 * listed spot object with the hotel. Spot objects that are IBringSpotObject get the hotel UI's
 * bring character, and ITimelyRefresh ones are registered so RefreshTimely can forward to them.
 * Enter hides the previous sector before activating and showing this one, and Exit reverses that
 * order.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Hotel.BossRoom.HotelBoss;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Hotel.BossRoom
{
    public partial class HotelBossRoom : HotelSector, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        /// <summary>
        /// Must contain every SetPointID requested, because GetCharacterSetPoint indexes it
        /// directly.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space]
        [SerializeField] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [Space]
        [SerializeField] public MovePoint _elevatorMovePoint;

        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        /// <summary>
        /// Uses the runtime type name, so a subclass reports its own name.
        /// </summary>
        public override string Name => this.GetType().Name;
        /// <summary>
        /// Rebuilt on every read, with each SetPointID cast to int.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);
        public override string Floor => "2F";

        public override void Init(Hotel hotel)
        {
            base.Init(hotel);

            ApplyPlayData();
            SubscribeObserver();

            // Spot objects are initialized only after play data has been applied.
            foreach (SpotObject spotObject in _spotObjects)
            {
                spotObject.Init(hotel);
                // An object can be both a bring object and a timely refresher, so both checks run.
                if (spotObject is IBringSpotObject bringSpotObject)
                {
                    bringSpotObject.Character = Hotel.HotelUI._bringCharacter;
                }
                if (spotObject is ITimelyRefresh timelyRefresh)
                {
                    TimelyRefreshes.Add(timelyRefresh);
                }
            }
        }

        public void SubscribeObserver()
        {
        }

        public bool CanEnter()
        {
            return true;
        }

        public string CannotEnterReason()
        {
            return "호텔 보스방 입장 불가능";
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // An unknown ID throws KeyNotFoundException rather than returning null.
            return _setPoints[(SetPointID)setPointID];
        }

        public override async UniTask<bool> Enter()
        {
            // The previous sector finishes hiding before this one is activated and shown.
            await HidePrevSector();

            gameObject.SetActive(true);

            await ShowCurrentSector();

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            // This sector finishes hiding before the previous one is shown again.
            await HideCurrentSector();

            await ShowPrevSector();

            return true;
        }

        public void RefreshTimely()
        {
            // Forwards only to the spot objects registered in Init.
            foreach (ITimelyRefresh timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }
    }
}
