using Obmelia.PlayScene.MiniGame;

namespace Obmelia.PlayScene
{
    // Hint line of the mini-game being played (its guide text).
    public static class State
    {
        public static MiniGameBase Current =>
            MiniGameManager.Instance != null && MiniGameManager.Instance._miniGames != null
            && MiniGameManager.Instance._miniGames.TryGetValue(MiniGameManager.Instance._playingMiniGame, out var game)
                ? game as MiniGameBase
                : null;

        public static void ChangeHint(bool isShow, string hint)
        {
            var guideText = Current?._guideText;
            if (guideText == null) return;
            guideText.text = hint;
            guideText.gameObject.SetActive(isShow);
        }

        // The goal is met: the hint is no longer needed.
        public static void Success()
        {
            var guideText = Current?._guideText;
            if (guideText != null) guideText.gameObject.SetActive(false);
        }
    }
}
