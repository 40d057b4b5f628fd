namespace Obmelia.PlayScene.Home.Kitchen
{
    // A timely object whose running change (tween, animation) stops before play data is applied.
    public interface IStopTimely
    {
        void Stop();
    }
}
