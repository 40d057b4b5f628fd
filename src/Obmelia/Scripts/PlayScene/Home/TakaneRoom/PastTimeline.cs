/*
 * The timeline whose TimeID is always Past.
 */
namespace Obmelia.PlayScene.Home
{
    public class PastTimeline : Timeline
    {
        public override TimeID TimeID => TimeID.Past;
    }
}
