namespace Obmelia.PlayScene.Mission.Deliver
{
    // The animation an actor plays and the way it faces
    public class ActorAnimation
    {
        public ModelDirection Direction;
        public AnimationName Name;
        public bool Loop;

        public void SetAnimation(ModelDirection direction, AnimationName name, bool loop) => (Direction, Name, Loop) = (direction, name, loop);
    }
}
