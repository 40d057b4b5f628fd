using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Utage
{
    // The game's state beside the AdvEngine that custom commands wait on: a scene or the engine still loading, tasks pending.
    public class BaseCore : MonoBehaviour
    {
        public class Tasks
        {
            int _count;
            public bool IsTask => _count > 0;

            // Runs a task the scenario has to wait for
            public async UniTask Run(UniTask task)
            {
                // The count is raised before the await and lowered in finally, so IsTask stays
                // right when the task throws or is cancelled.
                _count++;
                try { await task; }
                finally { _count--; }
            }
        }

        public Tasks TaskManager { get; } = new Tasks();

        public bool IsNowLoading
        {
            get
            {
                var engine = GetComponent<AdvEngine>();
                var changer = Obmelia.SceneChangerContainer.Instance;
                // A missing engine or a missing scene changer counts as not loading.
                return (engine && engine.IsWaitBootLoading) || (changer != null && changer.IsChanging);
            }
        }
    }
}
