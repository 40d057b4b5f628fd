namespace Obmelia
{
    // Marks a component that plays sounds through SoundManager
    public interface ISoundPlayer
    {
    }
}
