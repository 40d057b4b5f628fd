namespace Obmelia.PlayScene
{
    public partial class Heroine
    {
        // Out of the shower: she is shown again in her normal body
        public void OpenHalf()
        {
            Show();
            if (Body != null) Body.gameObject.SetActive(true);
        }
    }
}
