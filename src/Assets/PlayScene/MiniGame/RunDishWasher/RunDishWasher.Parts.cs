/*
 * Resets the washer with dirty dishes and the cover open, and a cover click closes it. The washer
 * starts running only once the cover reaches its closed position. Update drives the game logic
 * only while the game is interactable and not ended.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.RunDishWasher
{
    // The dishes are loaded with the cover open: click the cover to close it and the washer runs its program
    public partial class RunDishWasher
    {
        public void StartMiniGameProcess()
        {
            _isRunning = false;
            _currentRemainTime = RemainTime;
            _dirtyDish.SetActive(true);
            _cleanDish.SetActive(false);
            _timer.SetActive(true);
            _doneTextParent.SetActive(false);
            _cover.RectTransform.anchoredPosition = _openedCoverPosition;
            // Clearing listeners first keeps a restarted game from calling CloseCoverAndRun twice
            // per click.
            _cover.OnClick.RemoveAllListeners();
            _cover.OnClick.AddListener(CloseCoverAndRun);
            _cover.SetInteractable(true);
        }

        public void CloseCoverAndRun()
        {
            if (!Interactable || _isRunning) return;
            _cover.SetInteractable(false);
            CloseCover();
            RunWhenClosed().Forget();
        }

        public async UniTaskVoid RunWhenClosed()
        {
            await UniTask.WaitUntil(() => _cover.RectTransform.anchoredPosition == _closedCoverPosition || _isEnd);
            // If the game ended while the cover was moving, the washer stays stopped.
            _isRunning = !_isEnd;
        }

        public void Update()
        {
            if (Interactable && !_isEnd) MiniGameLogic();
        }
    }
}
