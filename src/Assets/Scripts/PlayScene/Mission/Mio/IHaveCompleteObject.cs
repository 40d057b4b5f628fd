namespace Obmelia.GamePlay.Character
{
    // A mission whose goal is an object (items) the player brings; it completes by itself once the object is had
    public interface IHaveCompleteObject
    {
        void StartDetectItemComplete();
    }
}
