/*
 * The timeline whose TimeID is always Present.
 */
namespace Obmelia.PlayScene.Home
{
    public class PresentTimeline : Timeline
    {
        public override TimeID TimeID => TimeID.Present;
    }
}
