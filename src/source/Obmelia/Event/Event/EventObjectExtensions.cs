using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public static class EventObjectExtensions
    {
        // Takes the array's item at the index (none when the array is shorter)
        public static void Ref<T>(this T[] array, out T item, int index) => item = array != null && index < array.Length ? array[index] : default;

        // Switches the object without waiting for anything (only when it changes)
        public static void SetActiveFast(this GameObject gameObject, bool active)
        {
            if (gameObject.activeSelf != active) gameObject.SetActive(active);
        }

        public static void Log(this string message) => Debug.Log(message);

        public static void Destroy(this GameObject gameObject) => Object.Destroy(gameObject);
    }
}
