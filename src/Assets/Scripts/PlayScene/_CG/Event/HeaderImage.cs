using DG.Tweening;

namespace Obmelia.GameSystem
{
    // The header image of the app UI: its alpha and the fade running on it
    [System.Serializable]
    public class HeaderImage
    {
        public float Alpha = 1f;
        public Tween Fade;

        public void DOKill()
        {
            Fade?.Kill();
            Fade = null;
        }
    }
}
