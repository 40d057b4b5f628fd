namespace Obmelia.PlayScene.UI
{
    public static partial class EventUtil
    {
        // What the next heroine event shows: her standing sprite, name and line (set by a mission before it starts the event)
        public static SpriteStandData SpriteStand { get; private set; }

        public static SpriteStandData SetSpriteStandData(float fadeSeconds, bool keep) => SpriteStand = new SpriteStandData { FadeSeconds = fadeSeconds, Keep = keep };
    }
}
