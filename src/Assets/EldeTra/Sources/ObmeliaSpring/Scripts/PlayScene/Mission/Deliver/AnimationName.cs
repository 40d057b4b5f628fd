namespace Obmelia.PlayScene.Mission.Deliver
{
    // The animations an actor plays
    public enum AnimationName
    {
        idle,
    }
}
