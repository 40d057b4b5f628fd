/*
 * Overrides Show only to defer to the base spot object.
 */
namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineShortGrasses : SpotObject
    {
        public override void Show()
        {
            base.Show();
        }
    }
}
