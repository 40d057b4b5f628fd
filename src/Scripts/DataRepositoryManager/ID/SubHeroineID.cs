/*
 * Names the sub-heroines; IDExtensions.CharacterID maps each one to the CharacterID of the same
 * name, and None otherwise.
 */
namespace Obmelia
{
    public enum SubHeroineID
    {
        None, Yoshiko, Ema, Hiyori,
    }
}
