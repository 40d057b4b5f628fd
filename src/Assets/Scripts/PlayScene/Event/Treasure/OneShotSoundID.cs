namespace GPM.Perspective.View.Category
{
    // The one-shot sounds of the scenes
    public enum OneShotSoundID { None }
}
