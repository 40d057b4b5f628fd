/*
 * Two facings; PlayerCharacter's moves use them to set the way the figure faces.
 */
namespace Obmelia.GameSystem
{
    public enum DirectionType { Left, Right }
}
