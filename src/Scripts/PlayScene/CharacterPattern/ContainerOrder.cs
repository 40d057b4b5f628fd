namespace Obmelia.PlayScene.Placement
{
    // Sorting layers of a heroine against the furniture of her spot (behind the sofa, behind its back...)
    public enum ContainerOrder { Default, Behind, Behind_Behind, Front }
}
