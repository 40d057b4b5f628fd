using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Shrine
{
    // The two ends of the shrine's path (sector IDs), used to measure distances along it.
    public enum DirectionID
    {
        Concert = SectorID.Main,
        ToHaniwa = SectorID.SideB,
    }

    public partial class Shrine
    {
        public override IReadOnlyDictionary<int, Sector> Sectors => _sectors.ToDictionary(pair => (int)pair.Key, pair => (Sector)pair.Value);

        // Enter only shows the current sector (Show) and Exit keeps it: the sectors' own Enter/Exit run by the player's walk
        public override bool EntersSectors => true;

        // Where the player stands in the shrine; sectors move it when the player walks.
        [SerializeField] public GameObject DefaultIndicator;
        [SerializeField] public ClosableUI _uiShrineCleaning;

        public bool IsPlayerInCurrentSector => SpotManager.Instance != null && SpotManager.Instance.CurrentSpot == SpotID
            && SpotManager.Instance.CurrentSector == (int)CurrentSector;

        // Plays the shrine's ambience for the time of day.
        public void SetSE()
        {
            var clip = _ambiences != null ? Ambience : null;
            if (clip != null && SoundManager.Instance != null) SoundManager.Instance.Play(SoundType.Ambience, clip, true);
        }
    }

    public abstract partial class ShrineSector
    {
        [SerializeField] public float _moveDuration = 0.5f;

        public virtual string GetSectorName() => _sectorID.GetName();

        public virtual UniTask ApplyLocalizeData() => UniTask.CompletedTask;

        public virtual bool CanMoveSector() => this is not IHaveEnterCondition condition || condition.CanEnter();

        public virtual string CannotMoveSectorReason() => this is IHaveEnterCondition condition ? condition.CannotEnterReason() : string.Empty;

        // The walk into this sector: the player's marker glides to the sector.
        public virtual async UniTask DirectingMove()
        {
            var indicator = _shrine != null ? _shrine.DefaultIndicator : null;
            if (indicator == null) return;
            await indicator.transform.DOMove(transform.position, _moveDuration).AsyncWaitForCompletion();
        }
    }
}
