using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    // Releasing a dragged trash over the open trash can throws it away; the table is clean when all are in
    public partial class CleanTable
    {
        public void DropTrash(CleanTableTrash trash)
        {
            if (_draggingTrash != trash) return;
            if (_isOnTrashCan && Interactable)
            {
                IsInTrashCans[trash.ID] = true;
                trash.gameObject.SetActive(false);
                AudioManager.Instance.PlaySE(_putInAudioClip);
                SetIsOnTrashCan(false);
                MiniGameLogic();
            }
            ResetDraggingTrash();
        }

        // Puts every trash back on the table for a new play
        public override void ResetForPlay()
        {
            foreach (var trash in _trashes.Values) trash.gameObject.SetActive(true);
            IsInTrashCans.Clear();
        }
    }

    public partial class CleanTableTrash : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _cleanTable.DropTrash(this);
    }

    public partial class TrashCan
    {
        [SerializeField] public GameObject _openLid;
        public bool _isOpen;

        public void SetOpen(bool isOpen)
        {
            _isOpen = isOpen;
            if (_openLid != null) _openLid.SetActive(isOpen);
        }
    }

    // The stage's tutorial state: table chores can be set once the tutorial is over
    public class StageProgressManager
    {
        public static StageProgressManager Instance { get; } = new();
        public readonly StageInfoData StageInfo = new();

        public class StageInfoData
        {
            public bool HasTutorial;
        }
    }
}

namespace Obmelia.PlayScene.MiniGame.CleanSunBed
{
    public partial class CleanSunbed
    {
        // The pool sunbed chore has been done once (the player room bed chore follows it)
        public static bool IsReady => MiniGameManager.Instance != null && MiniGameManager.Instance.IsPassing(MiniGameID.HotelPool_Sun);
    }
}
