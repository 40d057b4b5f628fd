using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The CG events fall back on a Takane of their own when their scene has no figure or room for her
    public partial class Takane
    {
        [SerializeField] public GameObject _findingTakane;
        [SerializeField] public GameObject _standingTakane;

        public static Takane Get() => FindAnyObjectByType<Takane>(FindObjectsInactive.Include);

        public static Takane Create()
        {
            var takane = new GameObject("EventTakane").AddComponent<Takane>();
            takane._findingTakane = Figure(takane, "FindingTakane");
            takane._standingTakane = Figure(takane, "StandingTakane");
            return takane;
        }

        static GameObject Figure(Takane takane, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(takane.transform, false);
            go.SetActive(false);
            return go;
        }

        public UniTask DestroyAsync()
        {
            Destroy(gameObject);
            return UniTask.NextFrame();
        }
    }
}
