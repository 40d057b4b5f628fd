namespace PelleTec.UI.Simple
{
    // What draws an event's standing picture: the picture or its Spine animation
    public enum SpritePriority { Sprite, Spine }
}
