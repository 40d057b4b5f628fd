using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Small helpers shared by the UI, scene loaders and mini-games.
public static class Util
{
    public static Vector2 Vector3ToVector2(Vector3 vector) => new Vector2(vector.x, vector.y);

    public static void SetActiveObject(GameObject target, bool isActive)
    {
        if (target != null && target.activeSelf != isActive)
            target.SetActive(isActive);
    }

    // Runs the action on every loaded node of type T whose object is named after the id.
    public static void GetNode<T>(Enum id, Action<T> action)
    {
        var name = id.ToString();
        foreach (var node in Object.FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None).OfType<T>())
        {
            if (((Component)(object)node).name == name)
                action(node);
        }
    }

    public static class Logger
    {
        public static void Log(string message) => Debug.Log(message);
    }
}
