/*
 * Runs a wiring minigame. Start lines and end lines sit in two ID-keyed dictionaries. Pressing a
 * start line begins a drag, hovering an end line sets the target and stretches the line, and
 * TryConnect records the pair in ConnectedIDs when the colors match and neither end is already
 * wired. Refresh succeeds only when every start ID has an entry, and MiniGameLogic then either
 * ends the game or applies the miss penalties. The drag state lives in _draggingStartLine and
 * _targetEndLine, which ResetDraggingStartLine, SetEndLine and Clear reset; sprites come from two
 * color-keyed dictionaries the line components read through GetBaseSprite and GetStretchSprite.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Connector;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.FixElevator
{
    public partial class FixElevator : RepairMiniGameBase, IRefreshable
    {
        [SerializeField, Space] public Canvas   _canvas;
        
        [SerializeField, Space] public Transform _connectedLineParent;
        [SerializeField] public Transform _disconnectedLineParent;
        [SerializeField] public Dictionary<int, ElevatorStartLine> _elevatorStartLines;
        [SerializeField] public Dictionary<int, ElevatorEndLine>   _elevatorEndLines;
        
        [SerializeField, Space] public Dictionary<LineColor, Sprite> _baseSprites;
        [SerializeField] public Dictionary<LineColor, Sprite> _stretchSprites;
        
        [SerializeField, Space] public AudioClip _grapAudioClip;
        [SerializeField] public      AudioClip _connectAudioClip;
        
        public ElevatorStartLine _draggingStartLine;
        public ElevatorEndLine   _targetEndLine;
        
        /// <summary>
        /// Maps start-line ID to end-line ID. TryConnect's checks keep both the keys and the values
        /// unique, so each end line takes at most one start line.
        /// </summary>
        public readonly Dictionary<int, int> ConnectedIDs = new();
        
        public override string Name     => "FixElevator";
        public override MiniGameType Type => MiniGameType.FixElevator;
        public override string GuideText => "각각의 색깔 출입구를 연결해\n완전히 이격된 모든 배선을 연결해 주세요";

        #region Public 메서드
        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
            
            ResetDraggingStartLine();
            _targetEndLine = null;
            
            foreach (var keyValue in _elevatorStartLines)
            {
                keyValue.Value.Init(this, keyValue.Key);
                // The color passed is the key plus one as a LineColor value, so key 0 passes
                // (LineColor)1 and key 2 passes (LineColor)3.
                keyValue.Value.Init((LineColor)(keyValue.Key + 1));
            }

            foreach (var keyValue in _elevatorEndLines)
            {
                keyValue.Value.Init(this, keyValue.Key);
                keyValue.Value.Init((LineColor)(keyValue.Key + 1));
            }
        }
        
        public Sprite GetBaseSprite(LineColor color)
        {
            // A color with no entry throws KeyNotFoundException from the dictionary indexer; the
            // same holds for GetStretchSprite.
            return _baseSprites[color];
        }
        
        public Sprite GetStretchSprite(LineColor color)
        {
            return _stretchSprites[color];
        }
        
        public override async UniTask Ready()
        {
            _mainScene.SetActive(false);
            _canvasGroup.alpha = 0f;
            _canvas.enabled    = true;
            
            // The complete button and timer slider follow the option's CanSet, while cancel is
            // always usable at start.
            _completeButton.interactable = miniGameOption.CanSet;
            _cancelButton.interactable   = true;
            _timerSlider.interactable    = miniGameOption.CanSet;
            _timerSlider.minValue        = 0f;
            _timerSlider.maxValue        = _startTime;
            
            await base.Ready();

            // The main scene stays hidden for 0.15 s after base.Ready; cancelling the token ends
            // the wait with cancellation, so the scene is not turned back on.
            await UniTask.WaitForSeconds(0.15f,
                                         cancellationToken: _cancellationTokenSource.Token);

            _mainScene.SetActive(true);
        }
        
        public override void EndMiniGameProcess()
        {
            _completeButton.interactable = false;
            _cancelButton.interactable   = false;
        }
        
        public void MiniGameLogic()
        {
            if (Refresh())
            {
                UpdateTimerSliderColor(_startTime);
                EndMiniGameProcess();
            }
            else
            {
                // A miss costs HpDecreaseMissAmount of HP, spends MissTimeSpend of remaining time
                // and adds one to the miss count; existing connections are kept.
                scene.MainScene.HandyCleaner.AddHp(-HpDecreaseMissAmount);
                GameManager.Instance.TimerManager.SpendRemainTime(MissTimeSpend);
                UpdateHandlerMissCount(1);
            }
        }
        
        public void ResetDraggingStartLine()
        {
            // Puts the previously dragged line back to its idle look (drag point shown, base
            // sprite) before forgetting it; the target end is cleared too.
            if (_draggingStartLine is not null)
            {
                _draggingStartLine.SetActiveDragPoint(true);
                _draggingStartLine.SetConnect(false);
            }
            
            _draggingStartLine = null;
            _targetEndLine = null;
        }
        
        public void StartDrag(ElevatorStartLine elevatorStartLine)
        {
            // Any earlier drag is undone first, so only one start line is dragged at a time.
            ResetDraggingStartLine();

            if (!_elevatorStartLines.ContainsValue(elevatorStartLine))
            {
                Debug.LogError("Fix Elevator Dragging Start Line Error");
                return;
            }
            
            // Remove returns true only when this start had a connection; then both this start line
            // and the end line under the same ID go back to their base sprites.
            if(ConnectedIDs.Remove(elevatorStartLine.ID))
            {
                elevatorStartLine.SetConnect(false);
                _elevatorEndLines[elevatorStartLine.ID].SetConnect(false);
            }
            
            _draggingStartLine = elevatorStartLine;
            _draggingStartLine.SetActiveDragPoint(false);
            _audioSource.PlayOneShot(_grapAudioClip);
        }

        public void SetEndLine(ElevatorEndLine elevatorEndLine)
        {
            // The old target's attach point is hidden before anything else, so at most one end
            // line shows it.
            _targetEndLine?.SetActiveAttatchPoint(false);
            _targetEndLine = null;
            
            // With no drag in progress only the clearing above happens, so hovering end lines
            // alone changes nothing.
            if (_draggingStartLine is null) return;

            if (elevatorEndLine is null)
            {
                _draggingStartLine.StretchBody.sizeDelta = new Vector2(_draggingStartLine.StretchBody.sizeDelta.x,
                                                                       0);
                ResetDraggingStartLine();
                return;
            }
            
            _targetEndLine = elevatorEndLine;
            _targetEndLine.SetActiveAttatchPoint(true);
            
            // Height is the world-space y of the end's attach point minus that of the stretch
            // body, each run through ScreenToWorldPoint, with x unchanged. For example, an attach
            // point at y -2 and a body at y 3 give a height of -5.
            _draggingStartLine.StretchBody.sizeDelta = new Vector2(_draggingStartLine.StretchBody.sizeDelta.x,
                                                                   _canvas.worldCamera.ScreenToWorldPoint(elevatorEndLine.AttachPoint.position).y
                                                                   - _canvas.worldCamera.ScreenToWorldPoint(_draggingStartLine.StretchBody.position).y);
        }
        #endregion
        
        /// <summary>
        /// Only start keys are checked, so with no start lines this returns true. The loop goes on
        /// after the first missing key, but the result is already false from then on.
        /// </summary>
        public bool Refresh()
        {
            var allConnect = true;
            
            foreach (var keyValue in _elevatorStartLines)
            {
                if (!ConnectedIDs.ContainsKey(keyValue.Key))
                    allConnect = false;
            }

            return allConnect;
        }

        public void Clear()
        {
            // Unlike ResetDraggingStartLine, this drops the drag references without restoring the
            // dragged line's drag point or sprite.
            _canvas.enabled    = false;
            _targetEndLine     = null;
            _draggingStartLine = null;
        }

        public void ResetConnections()
        {
            ResetDraggingStartLine();

            // Each connected key resets the start and the end line stored under that same key.
            // ConnectedIDs is cleared only after the loop, because changing a dictionary during
            // foreach throws.
            foreach (var key in ConnectedIDs.Keys)
            {
                _elevatorStartLines[key].SetConnect(false);
                _elevatorEndLines[key].SetConnect(false);
            }
            
            ConnectedIDs.Clear();
        }
        
        public bool TryConnect()
        {
            if (_draggingStartLine is null)
                return false;

            if (_targetEndLine is null)
                return false;

            // Colors must match exactly; on a mismatch nothing changes and the drag stays active.
            if (_draggingStartLine.Color != _targetEndLine.Color)
            {
                Debug.Log($"출입구 배선 연결 실패 : 배선 색 불일치\n시작 : {_draggingStartLine.Color}\n종료 : {_targetEndLine.Color}");
                return false;
            }

            // A start that already has a connection, or an end already used as a value, blocks the
            // link, which keeps ConnectedIDs one-to-one.
            if (ConnectedIDs.ContainsKey(_draggingStartLine.ID) ||
                ConnectedIDs.ContainsValue(_targetEndLine.ID))
            {
                Debug.Log($"출입구 배선 연결 실패 : 이미 배선이 있음\n시작에 있는 배선 : {ConnectedIDs.ContainsKey(_draggingStartLine.ID)}\n종료에 있는 배선 : {ConnectedIDs.ContainsValue(_targetEndLine.ID)}");
                return false;
            }

            // Locals hold the pair because ResetDraggingStartLine below sets both fields to null.
            var connectedStartLine = _draggingStartLine;
            var connectedEndLine   = _targetEndLine;
            _audioSource.PlayOneShot(_connectAudioClip);
            
            ConnectedIDs.Add(connectedStartLine.ID, connectedEndLine.ID);
            // The reset restores the base sprite and drag point first, and SetConnect(true) then
            // puts on the stretch sprites, so this order leaves both ends shown as connected.
            ResetDraggingStartLine();
            connectedStartLine.SetConnect(true);
            connectedEndLine.SetConnect(true);
            return true;
        }

        /// <summary>
        /// For each non-gray start line with an end line under the same ID, the start's height
        /// becomes the distance between their anchored positions minus half of both heights. For
        /// example, a distance of 300 with heights 40 and 60 gives 300 - 50 = 250.
        /// </summary>
        public void StretchLines()
        {
            foreach (var startLine in _elevatorStartLines.Values)
            {
                if (startLine.Color == LineColor.Gray) continue;

                var rect = startLine.GetComponent<RectTransform>();
                if (!_elevatorEndLines.TryGetValue(startLine.ID, out var targetEnd) || targetEnd == null) continue;

                var rect2 = targetEnd.GetComponent<RectTransform>();
                float distance = Vector2.Distance(
                    rect.GetComponent<RectTransform>().anchoredPosition,
                    rect2.GetComponent<RectTransform>().anchoredPosition);
                
                distance -= (rect.sizeDelta.y + rect2.sizeDelta.y) / 2f;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, distance);
            }
        }

        /// <summary>
        /// For each unconnected start ID, ranks every end line not yet used as a connection value
        /// by how far its ID is from that start ID. It then keeps one randomly chosen end line and
        /// some Might and Next ones out of the list, and passes LineColor.Gray to every end line
        /// still listed.
        /// </summary>
        public void GrayOutEndLines()
        {
            var unconnectedIDs = new List<int>();
            
            foreach (var startLineID in _elevatorStartLines.Keys)
            {
                if (!ConnectedIDs.ContainsKey(startLineID))
                    unconnectedIDs.Add(startLineID);
            }

            foreach (var unconnectedID in unconnectedIDs)
            {
                var unconnectCount = 0;
                var unconnectInfoList = new List<(UnconnectInfo type, int id)>();
                
                foreach (var endLineID in _elevatorEndLines.Keys)
                {
                    if (ConnectedIDs.ContainsValue(endLineID) || unconnectInfoList.Exists(x => x.id == endLineID))
                        continue;
                    
                    // An ID distance of 1 marks the end as Next and 2 as Might; every other end is
                    // None and is always grayed.
                    if (Mathf.Abs(unconnectedID - endLineID) == 1)
                    {
                        unconnectInfoList.Add((UnconnectInfo.Next, endLineID));
                        unconnectCount += 2;
                    }
                    else if (Mathf.Abs(unconnectedID - endLineID) == 2)
                    {
                        unconnectInfoList.Add((UnconnectInfo.Might, endLineID));
                        unconnectCount++;
                    }
                    else
                    {
                        unconnectInfoList.Add((UnconnectInfo.None, endLineID));
                    }
                }

                if (unconnectCount == 0)
                {
                    if (unconnectInfoList.Exists(x => x.type == UnconnectInfo.Might))
                        unconnectCount++;

                    if (unconnectInfoList.Exists(x => x.type == UnconnectInfo.Next))
                        unconnectCount += 2;
                }

                // Random.Range with int arguments excludes the maximum, so the picked index runs
                // from 0 to Count - 2 and the last listed end line is never the one spared.
                var randNum = Random.Range(0, unconnectInfoList.Count - 1);
                var removedEndLineID = unconnectInfoList[randNum].id;
                unconnectInfoList.RemoveAt(randNum);
                
                // Might 제거
                for (var i = unconnectInfoList.Count - 1; i >= 0; --i)
                {
                    if (unconnectInfoList[i].type == UnconnectInfo.Might)
                    {
                        if (ConnectedIDs.ContainsValue(removedEndLineID) && unconnectInfoList[i].id == removedEndLineID)
                            continue;
                        
                        // Range(0, 2) gives 0 or 1, so each Might end is spared with even odds,
                        // and always when the start line itself is Gray.
                        var rand = Random.Range(0, 2);

                        if (rand == 0 || _elevatorStartLines[unconnectedID].Color == LineColor.Gray)
                            unconnectInfoList.RemoveAt(i);
                    }
                }
                
                // 한쪽만있는 Next 제거
                for (var i = 0; i < unconnectInfoList.Count; ++i)
                {
                    // The neighbours checked are the ends at the start ID plus one and minus one,
                    // not the listed end's own neighbours. When either is Gray, the Next entry is
                    // spared.
                    if (unconnectInfoList[i].type == UnconnectInfo.Next)
                    {
                        if (_elevatorEndLines.TryGetValue(unconnectedID + 1, out var nextEndLine) && nextEndLine.Color == LineColor.Gray)
                        {
                            unconnectInfoList.RemoveAt(i);
                            // The step back makes up for RemoveAt shifting later entries down one
                            // index.
                            i--;
                        }
                        else if (_elevatorEndLines.TryGetValue(unconnectedID - 1, out var prevEndLine) && prevEndLine.Color == LineColor.Gray)
                        {
                            unconnectInfoList.RemoveAt(i);
                            i--;
                        }
                    }
                }
                
                foreach (var info in unconnectInfoList)
                {
                    // An end line can be graded again under each later unconnected start ID, so it
                    // may be passed Gray more than once.
                    _elevatorEndLines[info.id].Init(LineColor.Gray);
                }
            }
        }
    }
}
