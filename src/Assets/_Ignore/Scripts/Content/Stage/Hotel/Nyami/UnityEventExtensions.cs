/*
 * Sound names are kept per UnityEvent in a ConditionalWeakTable, so an entry does not keep its
 * event alive. Set clears all earlier listeners.
 */
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace Obmelia.PlayScene
{
    // A button event bound to one action, with a click sound played before it
    public static class UnityEventExtensions
    {
        static readonly ConditionalWeakTable<UnityEvent, string> Sounds = new();

        public static void SetSound(this UnityEvent unityEvent, string soundName) => Sounds.AddOrUpdate(unityEvent, soundName);

        public static void Set(this UnityEvent unityEvent, UnityAction action)
        {
            unityEvent.RemoveAllListeners();
            unityEvent.AddListener(() =>
            {
                // The sound is looked up at click time, so SetSound may be called before or after
                // Set; with no sound or no SoundManager, only the action runs.
                if (Sounds.TryGetValue(unityEvent, out var sound) && SoundManager.Instance != null) SoundManager.Instance.Play(sound);
                action();
            });
        }
    }
}
