using Obmelia.PlayScene.Mission.Deliver;
using DeliverActor = Obmelia.PlayScene.Mission.Deliver.Actor;

namespace Obmelia.PlayScene.Event
{
    // The characters of the event scenes stand as the missions' actors
    public static class EventActors
    {
        extension(ActorManager)
        {
            public static DeliverActor Yoshiko => ActorManager.instance.GetActor(CharacterID.Yoshiko);
        }

        // The actor walks to the spot the camera follows it to
        public static void Transit(this DeliverActor actor, TransitionCameraEvent transition) => actor.SpotID = transition.SpotID;
    }
}
