namespace Obmelia.PlayScene
{
    // What the player character is doing: free (Normal) or talking/acting with someone (Interact).
    public enum CharacterState
    {
        /// <summary>
        /// Normal is 0, so a default state means free.
        /// </summary>
        Normal,
        Interact,
    }
}
