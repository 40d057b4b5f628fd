/*
 * The timeline whose TimeID is always Future.
 */
namespace Obmelia.PlayScene.Home
{
    public class FutureTimeline : Timeline
    {
        public override TimeID TimeID => TimeID.Future;
    }
}
