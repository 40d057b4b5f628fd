namespace Obmelia.PlayScene
{
    public class SpotUI : ClosableUI, IInitializable
    {
        public void Init()
        {
            Close();
        }

        public override void OnCloseRequest()
        {
            Close();
        }
    }
}
