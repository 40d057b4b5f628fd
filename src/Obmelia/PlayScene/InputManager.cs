using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Pointer input of the play scene: the mouse position (axes can be mirrored) and the contents that process input.
    public class InputManager : Singleton<InputManager>
    {
        public readonly List<MonoBehaviour> _processers = new();
        public bool _revertX;
        public bool _revertY;

        public Vector2 GetMousePos()
        {
            var position = (Vector2)UnityEngine.Input.mousePosition;
            // Mirrors in screen pixels: with a width of 1920, x = 100 becomes 1820. Each axis is
            // mirrored independently.
            if (_revertX) position.x = Screen.width - position.x;
            if (_revertY) position.y = Screen.height - position.y;
            return position;
        }

        /// <summary>
        /// The flags stay as set until the next call.
        /// </summary>
        public void SetRevertMoving(bool revertX, bool revertY)
        {
            _revertX = revertX;
            _revertY = revertY;
        }

        /// <summary>
        /// The same processer is kept only once.
        /// </summary>
        public void AddProcesser(MonoBehaviour processer)
        {
            if (!_processers.Contains(processer)) _processers.Add(processer);
        }
    }
}
