using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    // Shared state of the shrine scene: the time of day, and waiting for the scene to be ready.
    public class Metadata : Singleton<Metadata>
    {
        public class GameState
        {
            public TimeID CurrentTime => TimeManager.Instance != null ? TimeManager.Instance.CurrentTime : default;
        }

        public static GameState GameData { get; } = new();

        public Score.ScoreController ScoreController { get; } = new();

        // Waits until the condition holds; returns at once when it already does (resolveCondition).
        public async UniTask WaitUntil(Func<bool> condition, Func<bool> resolveCondition = null)
        {
            if (resolveCondition != null && resolveCondition()) return;
            await UniTask.WaitUntil(condition);
        }
    }

    // Background life of the shrine: the pool of fireflies.
    public class InTheBackground : MonoBehaviourSingleton<InTheBackground>
    {
        public class FireFlyPool
        {
            public Transform _parent;
            public readonly List<GameObject> _fireFlies = new();

            // Shows a firefly of the given prefab, reusing a hidden one when there is one.
            public GameObject Pop(string prefabName)
            {
                var fireFly = _fireFlies.FirstOrDefault(f => f != null && !f.activeSelf && f.name == prefabName);
                if (fireFly == null)
                {
                    var prefab = Resources.Load<GameObject>($"FireFlies/{prefabName}");
                    fireFly = prefab != null ? Object.Instantiate(prefab, _parent) : new GameObject(prefabName);
                    fireFly.name = prefabName;
                    if (_parent != null) fireFly.transform.SetParent(_parent, false);
                    _fireFlies.Add(fireFly);
                }
                fireFly.SetActive(true);
                return fireFly;
            }

            public void Enable()
            {
                if (_parent != null) _parent.gameObject.SetActive(true);
            }

            public void DisableAll()
            {
                foreach (var fireFly in _fireFlies.Where(f => f != null)) fireFly.SetActive(false);
            }
        }

        [SerializeField] public Transform _fireFlyParent;

        public FireFlyPool _fireFlyPooling;
        public FireFlyPool FireFlyPooling => _fireFlyPooling ??= new FireFlyPool { _parent = _fireFlyParent };
    }
}
