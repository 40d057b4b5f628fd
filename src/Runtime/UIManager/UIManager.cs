/*
 * Looks windows up by type and optional object name, under the manager or across the whole scene
 * when no instance exists. _openedUIs works as an open-order stack: Show moves a window to the
 * top, the untyped Hide closes the top one, and ClosableUI windows run their own OpenUI and
 * CloseUI while other components are only activated or deactivated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using UnityEngine;

namespace Obmelia
{
    // Finds, opens and closes the windows under the UI root and keeps their open order (which sets the sorting order).
    public class UIManager : OdinSingleton<UIManager>
    {
        public const int BaseSortingOrder = 100;
        public readonly SH.UI.MovingScreen MovingScreen = new();

        // The mouse cursor's look: default, or the hand shown over a usable spot object.
        public class Cursor
        {
            public enum Mode { Default, SpotObject }
            public Mode Current { get; private set; }
            public void OnSpotObject() => Current = Mode.SpotObject;
            public void OnDefault() => Current = Mode.Default;
        }

        public Cursor CursorUI { get; } = new();

        public readonly List<Component> _openedUIs = new();

        public static readonly PopupBoard PB = new();
        public static UIManager Inst => Instance;
        public static UIManager I => Instance;
        public static bool Exists => Instance != null;

        /// <summary>
        /// For example, three open windows give 103; with no instance the base of 100 is returned.
        /// </summary>
        public static int GetSortingOrder() => BaseSortingOrder + (Instance != null ? Instance._openedUIs.Count : 0);

        public static void Alert(string message) => Alert(string.Empty, message);

        public static void Alert(string title, string message)
        {
            if (PopupManager.Instance != null) PopupManager.Instance.ShowAlertPopup(title, message).Forget();
            else Debug.LogWarning($"{title}: {message}");
        }

        public static T Find<T>(string name = null) where T : Component
        {
            // Inactive objects are searched too, so hidden windows can be found and opened.
            var all = Instance != null
                ? Instance.GetComponentsInChildren<T>(true)
                : UnityEngine.Object.FindObjectsByType<T>(FindObjectsInactive.Include, FindObjectsSortMode.None);
            // With several matches and no name, the search order picks the winner, and the
            // scene-wide search is unsorted.
            return all.FirstOrDefault(ui => name == null || ui.name == name);
        }

        public static T GetPanel<T>(Enum panelID) where T : Component => Find<T>(panelID.ToString());

        public static T TryGetScene<T>() where T : Component => Find<T>();

        public T GetUI<T>() where T : Component => Find<T>();

        public T GetUI<T>(Enum uiName) where T : Component => Find<T>(uiName.ToString());

        public async UniTask<T> Show<T>() where T : Component
        {
            var ui = Find<T>();
            // Returns null without touching the stack when no window of that type exists.
            if (ui == null) return null;
            ui.gameObject.SetActive(true);
            // Removing first keeps a single entry per window, so reopening an open window just
            // moves it to the top.
            _openedUIs.Remove(ui);
            _openedUIs.Add(ui);
            if (ui is ClosableUI closable) await closable.OpenUI();
            return ui;
        }

        public async UniTask Hide<T>() where T : Component => await Close(Find<T>());

        // Hides the window opened last.
        public async UniTask Hide() => await Close(_openedUIs.LastOrDefault());

        public void CloseUI<T>() where T : Component => Hide<T>().Forget();

        public void PopUI() => Hide().Forget();

        public void ShowAlertUI(string message) => Alert(message);

        // Opens a hotel chore's mini-game; the popup's WaitAsync tells whether it was cleared
        public T MiniGameAsyncPopup<T>(T popup) where T : Obmelia.PlayScene.Hotel.MiniGameAsyncPopup
        {
            // Play is called now and its task is stored unawaited, so the caller awaits WaitAsync
            // for the result.
            popup.WaitAsync = popup.Play();
            return popup;
        }

        public async UniTask Close(Component ui)
        {
            // Null is ignored, e.g. Hide() with nothing open or Hide<T>() for a missing window.
            if (ui == null) return;
            // Taken off the stack before closing, so the sorting order already drops while CloseUI
            // runs.
            _openedUIs.Remove(ui);
            if (ui is ClosableUI closable) await closable.CloseUI();
            else ui.gameObject.SetActive(false);
        }
    }
}
