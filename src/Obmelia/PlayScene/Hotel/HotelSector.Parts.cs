using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    public abstract partial class HotelSector
    {
        [SerializeField] public Sprite _selectButtonIcon;

        // The set point the player stands at in this sector
        public int CurrentSetPoint;
        public bool Interactable { get; set; } = true;

        /// <summary>
        /// None when there is no Hotel. Each read searches _sectors.
        /// </summary>
        public SectorID SectorID => Hotel != null ? Hotel.GetSectorID(this) : SectorID.None;

        public virtual bool IsCanExitToMapSpot => true;

        public string SelectButtonName => Name;
        public Sprite SelectButtonIcon => _selectButtonIcon;

        /// <summary>
        /// Sectors without IHaveEnterCondition can always be entered.
        /// </summary>
        public bool CanMoveSectorIn() => this is not IHaveEnterCondition condition || condition.CanEnter();

        /// <summary>
        /// Empty when the sector can be entered.
        /// </summary>
        public string CannotMoveSectorInReason() => this is IHaveEnterCondition condition && !condition.CanEnter() ? condition.CannotEnterReason() : string.Empty;

        // Offered as a move button from another sector: the elevator from anywhere, else the sectors of the same floor
        public bool IsCanSelectableByCurSpot()
        {
            // False with no hotel, for the current sector itself, or when the current sector is
            // not in _sectors.
            if (Hotel == null || Hotel.CurrentSector == SectorID || !Hotel._sectors.TryGetValue(Hotel.CurrentSector, out var current)) return false;
            // Floor is compared as a string. The elevator's is "EV", so it also lists the other
            // elevator-floor sectors.
            return SectorID == SectorID.Elevator || current.Floor == Floor;
        }

        public virtual UniTask ApplyLocalizeData() => UniTask.CompletedTask;

        // Shows the sector's objects as the play data has them
        public virtual UniTask ApplyPlayData()
        {
            // Sectors that refresh over time also refresh when play data is applied.
            if (this is ITimelyRefresh refresh) refresh.RefreshTimely();
            return UniTask.CompletedTask;
        }

        // The set point asked for, else the sector's first one
        public Transform InitCharacterPosition<TKey>(IDictionary<TKey, Transform> setPoints, int setPointID)
        {
            // Works for int and enum keys alike. Example: a SetPointID key whose value is 2
            // matches setPointID 2.
            foreach (var pair in setPoints)
                if (System.Convert.ToInt32(pair.Key) == setPointID) return pair.Value;
            // Falls back to the first entry in enumeration order. Returns null when the dictionary
            // is empty.
            foreach (var pair in setPoints) return pair.Value;
            return null;
        }

        // Turns the sector's objects to face the way the sector moves
        public void MoveObjects(Vector2 moveDirection)
        {
            foreach (var spotObject in GetComponentsInChildren<SpotObject>(true))
            {
                var scale = spotObject.transform.localScale;
                // Abs makes the sign depend only on the direction, so repeated calls do not flip
                // objects back and forth. Example: an x scale of 2 becomes -2 when moving left and
                // 2 otherwise, including when x is 0.
                spotObject.transform.localScale = new Vector3(Mathf.Abs(scale.x) * (moveDirection.x < 0 ? -1 : 1), scale.y, scale.z);
            }
        }

        // A fade of the target's sprites (in, or out when reversed), kept to be played again either way
        public static Sequence Get2DSortFadeSequence(Component target, float fadeDuration, bool isReverse)
        {
            // Kept after completion so that it can be played again, and paused so that it does not
            // start on creation. The caller has to kill it. The joined fades run together.
            var sequence = DOTween.Sequence().SetAutoKill(false).Pause();
            foreach (var renderer in target.GetComponentsInChildren<SpriteRenderer>(true))
                sequence.Join(renderer.DOFade(isReverse ? 0f : 1f, fadeDuration));
            return sequence;
        }

        public void ShowSetPoints() => SetSetPointsActive(true);
        public void HideSetPoints() => SetSetPointsActive(false);

        void SetSetPointsActive(bool isActive)
        {
            foreach (var point in SetPoints.Values)
                if (point != null) point.gameObject.SetActive(isActive);
        }
    }
}
