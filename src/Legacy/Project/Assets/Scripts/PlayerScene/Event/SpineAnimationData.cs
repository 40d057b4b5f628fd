namespace Obmelia.PlayScene.Event
{
    // A spine animation of a peep object, by its ID
    [System.Serializable]
    public class SpineAnimationData<T> where T : System.Enum
    {
        public T _animationID;
        public string _animationName;
        public int _trackIndex;
    }
}
