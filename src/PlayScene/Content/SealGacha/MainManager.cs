/*
 * Holds play-screen state that other managers read: a date flag, a UI input switch copied onto
 * UIManager's CanvasGroup, the cursor's selected object, and loading locks keyed by popup id.
 * Panels are looked up by name under UIManager, then hidden or blinked, and hiding a panel also
 * drops any selection inside it. A lock is added once per reason and removed one frame after its
 * recovery is called, and IsLoading holds while any list still has a reason.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // State of the main play screen: date mode, UI lock, cursor selection, panels, and the loading locks.
    public class MainManager : Singleton<MainManager>
    {
        /// <summary>
        /// Tracks one selected object; RefreshCount rises on every refresh, so a reader can tell a
        /// refresh happened even when the selection stayed the same.
        /// </summary>
        public class CursorState
        {
            public GameObject CurrentSelectedObject;
            public int RefreshCount { get; private set; }

            // Re-reads the selection (a destroyed or hidden object is no longer selected).
            public void RefreshUI()
            {
                // A destroyed object already compares equal to null, so only an object that is
                // alive but inactive in the hierarchy is cleared here.
                if (CurrentSelectedObject != null && !CurrentSelectedObject.activeInHierarchy) CurrentSelectedObject = null;
                RefreshCount++;
            }
        }

        public static MainManager I => Instance;

        public bool InDate { get; set; }
        public bool IsUIInteractable { get; private set; } = true;
        public readonly CursorState _cursorUI = new();
        public CursorState CursorUI => _cursorUI;

        // Loading locks: popup id -> reasons still waiting.
        public readonly Dictionary<int, List<string>> _glucose = new();
        /// <summary>
        /// A list stays in the dictionary after its last reason is removed, but an empty list no
        /// longer counts.
        /// </summary>
        public bool IsLoading => _glucose.Values.Any(reasons => reasons.Count > 0);

        public void SetUIInteractable(bool isInteractable)
        {
            IsUIInteractable = isInteractable;
            // With a CanvasGroup on UIManager, interactable false disables every selectable
            // beneath it; without one, only the flag changes.
            if (UIManager.Instance != null && UIManager.Instance.TryGetComponent<CanvasGroup>(out var group)) group.interactable = isInteractable;
        }

        /// <summary>
        /// Inactive children are searched too; without a UIManager, GameObject.Find sees only
        /// active objects, so a hidden panel is not found.
        /// </summary>
        public static GameObject FindPanel(string panelName) =>
            UIManager.Instance != null ? UIManager.Instance.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == panelName)?.gameObject : GameObject.Find(panelName);

        public void CloseCursorUIPanel(string panelName)
        {
            var panel = FindPanel(panelName);
            if (panel != null) panel.SetActive(false);
            // IsChildOf also holds for the panel itself, so a selected panel is cleared too.
            if (_cursorUI.CurrentSelectedObject != null && panel != null && _cursorUI.CurrentSelectedObject.transform.IsChildOf(panel.transform))
                _cursorUI.CurrentSelectedObject = null;
        }

        // Flashes a panel to draw the player's eye.
        public void BlinkUI(string panelName)
        {
            var panel = FindPanel(panelName);
            if (panel == null || !panel.TryGetComponent<CanvasGroup>(out var group)) return;
            // Four yoyo loops of 0.15 s fade to 0.3, back, to 0.3 and back, ending at the starting
            // alpha after 0.6 s.
            group.DOFade(0.3f, 0.15f).SetLoops(4, LoopType.Yoyo);
        }

        public async UniTask CompleteDialogueCoroutine() => await UniTask.WaitUntil(() => !DialogueManager.Instance.IsPlaying());

        public void AddGlucose(int popupID, string reason)
        {
            // Reasons are a list, so a reason added twice needs two recoveries, because Remove
            // takes out one occurrence.
            if (!_glucose.TryGetValue(popupID, out var reasons)) _glucose[popupID] = reasons = new();
            reasons.Add(reason);
        }

        public async UniTask RecoverGlucoseAsync(int popupID, string reason)
        {
            // The lock is released only on the next frame, so IsLoading stays true for the rest of
            // the current one.
            await UniTask.NextFrame();
            if (_glucose.TryGetValue(popupID, out var reasons)) reasons.Remove(reason);
        }
    }
}
