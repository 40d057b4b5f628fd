namespace Obmelia.PlayScene
{
    // The player's motions when acting on a character (Julia's sunscreen: the towel, then the oil stick)
    public enum InteractType { Towel, Oilstick }
}
