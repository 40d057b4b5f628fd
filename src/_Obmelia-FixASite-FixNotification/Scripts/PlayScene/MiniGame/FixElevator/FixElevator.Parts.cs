using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.FixElevator
{
    // Drag each wire from its plug to the socket of the same colour; the last one connected fixes the elevator.
    // A wrong colour does not connect; handing in an unfinished board (complete button) costs vitality and time.
    public partial class FixElevator
    {
        public void DropStartLine(ElevatorStartLine startLine)
        {
            if (_draggingStartLine != startLine) return;
            var endLine = _targetEndLine;
            if (!Interactable || !TryConnect())
            {
                startLine.StretchBody.sizeDelta = new Vector2(startLine.StretchBody.sizeDelta.x, 0f);
                ResetDraggingStartLine();
            }
            if (endLine != null) endLine.SetActiveAttatchPoint(false);
            if (Interactable && Refresh()) Submit();
        }

        public override void Submit()
        {
            if (!Interactable) return;
            MiniGameLogic();
            if (Refresh()) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            base.ResetForPlay();
            ResetConnections();
        }
    }

    public partial class ElevatorStartLine : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _fixElevator.DropStartLine(this);
    }
}
