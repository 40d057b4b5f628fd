/*
 * Buttons the input sources are asked about; None is value 0.
 */
namespace Obmelia
{
    public enum InputButtonID
    {
        None,
        Up,
        Down,
        Left,
        Right,
        Confirm,
        Back,
        Esc,
    }
}
