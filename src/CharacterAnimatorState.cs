// The animation state of a figure: standing idle or moving
public class CharacterAnimatorState
{
    /// <summary>
    /// A new state starts idle.
    /// </summary>
    public bool IsIdle = true;
}
