/*
 * Keeps static state and thin wrappers for the boss room. The tooltip only records text, position
 * and a shown flag for other code to read. The dialog passes data lines to the common UI and
 * awaits it. The camera helper builds a delayed DOTween move.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.BossRoom
{
    // Boss room helpers: the tooltip, the talk window, the camera and the object the scene is focused on.
    public static class MainAreaManager
    {
        // The object the player is talking to (null when free).
        public static MonoBehaviour Scene { get; set; }

        public static class ToolTip
        {
            public static string Text { get; private set; }
            public static Vector3 Position { get; private set; }
            public static bool IsShown { get; private set; }

            public static void Show(string text, Vector3 position)
            {
                Text = text;
                Position = position;
                IsShown = true;
            }

            /// <summary>
            /// Only the flag is cleared, so Text and Position keep their last values until the next
            /// Show.
            /// </summary>
            public static void Hide() => IsShown = false;
        }

        public static class Dialog
        {
            public static async UniTask PlayDialogue(List<DialogueData> datas) => await CommonUIManager.Instance.StartDialogue(datas);
        }

        public static class CameraController
        {
            /// <summary>
            /// Returns null when there is no main camera, so callers must check before chaining.
            /// The camera keeps its own z, so only x and y change.
            /// </summary>
            public static Tween CameraMoveToPosition(Vector3 position, float manualDelayTime = 0f, float duration = 1f)
            {
                var camera = Camera.main;
                if (camera == null) return null;
                var target = new Vector3(position.x, position.y, camera.transform.position.z);
                return camera.transform.DOMove(target, duration).SetDelay(manualDelayTime);
            }
        }
    }
}
