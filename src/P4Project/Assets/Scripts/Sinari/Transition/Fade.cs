namespace Sinari.Transition
{
    // The play scene's fade (the loading cover): a story ends by taking it away at once
    public class Fade
    {
        public static Fade Instance { get; } = new();

        public void ForceClose()
        {
            if (Obmelia.SceneChangerContainer.Instance == null || Obmelia.SceneChangerContainer.Instance._loadingUI is not FadeLoadingUI ui) return;
            var color = ui._fadeImage.color;
            ui._fadeImage.color = new UnityEngine.Color(color.r, color.g, color.b, 0f);
            ui._mainPanel.SetActive(false);
        }
    }
}
