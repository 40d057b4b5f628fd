using System.Threading;
using Cysharp.Threading.Tasks;
using GPM.PlayScene.Event;

namespace Obmelia.PlayScene.Base
{
    public static class UIManagerEventExtensions
    {
        // Hides the window opened last and tints the screen for the place the event leaves the player in
        public static async UniTask Hide(this UIManager ui, bool immediate, CancellationToken token, InputColorPanel.Color color)
        {
            token.ThrowIfCancellationRequested();
            await ui.Hide();
            var panel = UIManager.Find<InputColorPanel>();
            if (panel != null) panel.Set(color);
        }
    }
}
