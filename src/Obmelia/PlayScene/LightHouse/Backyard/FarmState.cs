namespace Obmelia.PlayScene.LightHouse.Backyard
{
    // Growth of a farm plot; Max marks an unused plot.
    public enum FarmState
    {
        /// <summary>
        /// First value, so a default FarmState is Empty.
        /// </summary>
        Empty,
        Seeded,
        Grown,
        /// <summary>
        /// Handled like Empty: it shows the can-grow bubble and can be seeded.
        /// </summary>
        Max,
    }
}
