/*
 * One room of Mio's home that acts as a single sector: it matches only its own SectorID, counts
 * any two different sectors as one step apart, shows or hides its name label, and builds DOTween
 * fades on its background for entering and leaving.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MioHome
{
    // A room of Mio's home: one sector, its arrows to the other rooms and its name label
    public abstract partial class MioHomeRoom
    {
        [SerializeField] public SectorID _sectorID = SectorID.Main;
        [SerializeField] public SerializedDictionary<MoveDirection, MovePoint> _movePoints = new();
        [SerializeField] public SectorRedirectionMemo _memo;
        [SerializeField] public GameObject _roomName;
        [SerializeField] public SpriteRenderer _background;
        public SectorState State = SectorState.Active;

        /// <summary>
        /// A read-only view of the serialized arrows, keyed by direction.
        /// </summary>
        public IReadOnlyDictionary<MoveDirection, MovePoint> MovePoints => _movePoints;

        public bool TryGetSector(SectorID sectorID, out Sector sector)
        {
            // Any other id gives a null sector and false.
            sector = sectorID == _sectorID ? this : null;
            return sector != null;
        }

        /// <summary>
        /// Returns 0 for the same sector and 1 otherwise, so Main to Main is 0 and Main to any
        /// other is 1.
        /// </summary>
        public int Distance(SectorID from, SectorID to) => from == to ? 0 : 1;

        public void SetRoomName(bool isShow)
        {
            if (_roomName != null) _roomName.SetActive(isShow);
        }

        public Sequence CreateEnterSequence() => Fade(1f);

        public Sequence CreateExitSequence() => Fade(0f);

        /// <summary>
        /// With no background the sequence is empty; otherwise it fades the sprite's alpha to the
        /// target over 0.5 seconds.
        /// </summary>
        Sequence Fade(float alpha)
        {
            var sequence = DOTween.Sequence();
            if (_background != null) sequence.Join(_background.DOFade(alpha, 0.5f));
            return sequence;
        }
    }
}
