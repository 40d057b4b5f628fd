using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace SkySystem.Spine
{
    // Keeps the spine animation objects that scenarios spawn.
    public class HAnimationController : MonoBehaviourSingleton<HAnimationController>
    {
        public readonly List<GameObject> SpineObjects = new();

        public bool IsAnimationOn => SpineObjects.Count > 0;

        public async UniTask RemoveSpineObjects()
        {
            foreach (var spineObject in SpineObjects)
                if (spineObject != null) Destroy(spineObject);
            SpineObjects.Clear();
            await UniTask.Yield();
        }
    }

    // Input module that reports any click or key.
    public class CustomStandardInputModule : MonoBehaviourSingleton<CustomStandardInputModule>
    {
        public event Action OnAnyButtonClick;

        public void Update()
        {
            if (Input.anyKeyDown || Input.GetMouseButtonDown(0)) OnAnyButtonClick?.Invoke();
        }
    }

    // The scenario's event button, hidden again on any input.
    public class EventActiveButtonShow : MonoBehaviourSingleton<EventActiveButtonShow>
    {
        [SerializeField] public GameObject _activeButton;

        public void ActiveButtonOffView() => _activeButton.SetActive(false);
    }
}
