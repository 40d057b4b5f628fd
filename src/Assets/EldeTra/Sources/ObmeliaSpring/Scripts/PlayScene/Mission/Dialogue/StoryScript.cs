namespace ValvoMex.PlayScene.Dialogue
{
    // A story dialogue: complete once the story step that plays it is over
    public abstract class StoryScript
    {
        public abstract bool _complete { get; }
    }
}
