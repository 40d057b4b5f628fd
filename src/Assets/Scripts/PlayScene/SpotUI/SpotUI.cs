/*
 * Spot panel that closes itself on Init and on any close request.
 */
namespace Obmelia.PlayScene
{
    public partial class SpotUI : ClosableUI, IInitializable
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
