using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FixTV
{
    // Drag a cable from its plug to the socket of the same colour; all four plugged in fixes the TV
    public partial class FixTV
    {
        [SerializeField] public Image _attachLineIconImage;

        public bool MiniGameSucceed => _isClear;

        /// <summary>
        /// Release of a plug. Ignored unless it is the plug being dragged.
        /// </summary>
        public void DropStartLine(TVStartLine startLine)
        {
            if (_draggingStartLine != startLine) return;
            // CanConnect must run before the plug is put back into _tvStartLines below, because it
            // reports false while the id is listed.
            if (Interactable && CanConnect())
            {
                ConnectToTargetEndLine();
                startLine.SetConnect(true);
                FirstScreenSpinEvent.Instance.ConnectedEndLineCount++;
                AudioManager.Instance.PlaySE(_connectAudioClip);
            }
            else startLine.transform.SetParent(_connectedLineParent, false);
            // Re-adding by id ends the drag state that StartDrag began by removing it.
            _tvStartLines[startLine.ID] = startLine;
            if (_targetEndLine != null) _targetEndLine.SetActiveAttatchPoint(false);
            ClearTargetEndLine();
            _draggingStartLine = null;
            // Checked after the plug is listed again, since IsAllConnected reads plug colours from
            // _tvStartLines.
            if (IsAllConnected()) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            // Init deals the sockets new ids (shuffled with the plugs' colours): look them up by id
            var endLines = _tvEndLines.Values.ToList();
            _tvEndLines.Clear();
            foreach (var endLine in endLines) _tvEndLines[endLine.ID] = endLine;
            // Lines are reset before ConnectedIDs is cleared, since its keys choose which plugs to
            // move.
            foreach (var pair in ConnectedIDs)
                if (_tvStartLines.TryGetValue(pair.Key, out var line))
                {
                    line.transform.SetParent(_connectedLineParent, false);
                    line.SetConnect(false);
                }
            ConnectedIDs.Clear();
            ResetEndLines();
            FirstScreenSpinEvent.Instance.ConnectedEndLineCount = 0;
        }
    }

    public partial class TVStartLine : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _fixTV.DropStartLine(this);
    }

    // Counts the cables plugged into the TV (the screen stops spinning when all are in)
    public class FirstScreenSpinEvent
    {
        /// <summary>
        /// One shared instance, so the count is common to every FixTV.
        /// </summary>
        public static FirstScreenSpinEvent Instance { get; } = new();
        public int ConnectedEndLineCount;
    }
}
