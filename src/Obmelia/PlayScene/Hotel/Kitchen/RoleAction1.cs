namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // What a 3D actor's body does
    public enum RoleAction1 { Idle, Walk, Cook }
}
