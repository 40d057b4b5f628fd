/*
 * Names farm plots and crop kinds; Max comes last, after every real entry.
 */
namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public enum FarmID
    {
        None, Farm01, Farm02, Farm03, Farm04, Apple, Berry, Vegetable,
        Item, Max,
    }
}
