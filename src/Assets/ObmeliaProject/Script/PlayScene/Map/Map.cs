/*
 * Base for a playable map. Subclasses override the empty setup, play-data, alarm and refresh
 * hooks. Enter plays the ambience clip keyed by the current time slot, and Enter and Exit both
 * report success with true.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract class Map : MonoBehaviour, IInitializable<MapID>, IPlayDataApply, ITimelyRefresh, IEnterable
    {
        [SerializeField] public SerializedDictionary<TimeID, AudioClip> _ambiences;

        public AudioClip Ambience => _ambiences[Time.current];

        public virtual void Init(MapID data)
        {
        }

        public virtual void ApplyPlayData()
        {
        }

        public virtual void SetAlarm(SpotID spotID, bool isActive)
        {
        }

        public virtual async UniTask<bool> Enter()
        {
            BGMManager.Play(Ambience);

            return true;
        }

        public virtual async UniTask<bool> Exit()
        {
            return true;
        }

        public virtual void RefreshTimely()
        {
        }
    }
}
