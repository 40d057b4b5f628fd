/*
 * Gives the play scene one shared container of services that are created on demand, and finds and
 * opens a window by its object name. Resolve builds each type with its parameterless constructor
 * the first time it is asked for, and returns that same object after that. GetUIComponent wraps
 * the first match, or null, so ShowAsync does nothing when no window has that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene
{
    // The play scene's service root: its container hands out one instance per service type
    public static class MainSystem
    {
        public static readonly Scope RootScope = new();

        public class Scope
        {
            public readonly Resolver Container = new();
        }

        public class Resolver
        {
            public readonly Dictionary<Type, object> _instances = new();

            public T Resolve<T>() where T : new()
            {
                // A type that is not yet stored is created and stored in the same step, so later
                // calls share it.
                if (!_instances.TryGetValue(typeof(T), out var instance)) _instances[typeof(T)] = instance = new T();
                return (T)instance;
            }
        }
    }

    // Finds the scene's windows by their object name
    public class UiSystem
    {
        /// <summary>
        /// Inactive objects are included, so a hidden window is found too. With duplicate names,
        /// which one is picked is not ordered.
        /// </summary>
        public UIComponent<T> GetUIComponent<T>(string uiName) where T : ClosableUI
            => new(Object.FindObjectsByType<T>(FindObjectsInactive.Include, FindObjectsSortMode.None).FirstOrDefault(ui => ui.name == uiName));
    }

    public readonly struct UIComponent<T> where T : ClosableUI
    {
        public readonly T UI;

        public UIComponent(T ui) => UI = ui;

        public async UniTask ShowAsync()
        {
            if (UI == null) return;
            UI.gameObject.SetActive(true);
            await UI.OpenUI();
        }
    }
}
