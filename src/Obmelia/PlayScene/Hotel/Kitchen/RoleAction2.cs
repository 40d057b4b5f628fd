namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // What a 3D actor's face and hands do
    public enum RoleAction2 { Idle, Talk, Smile }
}
