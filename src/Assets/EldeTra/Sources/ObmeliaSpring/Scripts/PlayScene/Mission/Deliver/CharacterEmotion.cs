namespace Obmelia.PlayScene.Mission.Deliver
{
    // A character's face in a scene
    public enum CharacterEmotion
    {
        Normal, Cheerful,
    }
}
