/*
 * The door swap waits a set time and then hides the open door and shows the closed one.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Asami's room model: its door swings shut
    public class AsamiModelRoom : MonoBehaviour
    {
        [SerializeField] public GameObject _openDoor;
        [SerializeField] public GameObject _closedDoor;
        [SerializeField] public float _closingSeconds = 1f;

        public async UniTask Coroutine_ClosingDoorMain()
        {
            // With the default of 1, the swap happens about one second after the call; either door
            // may be unset without stopping the other.
            await UniTask.Delay(TimeSpan.FromSeconds(_closingSeconds));
            if (_openDoor != null) _openDoor.SetActive(false);
            if (_closedDoor != null) _closedDoor.SetActive(true);
        }
    }
}
