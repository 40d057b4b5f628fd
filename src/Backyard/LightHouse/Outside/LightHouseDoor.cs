/*
 * A spot object in the outside sector that becomes interactable whenever shown.
 */
namespace Obmelia.PlayScene.LightHouse.Outside
{
    public class LightHouseDoor : SpotObject
    {
        public override void Show() => Interactable = true;
    }
}
