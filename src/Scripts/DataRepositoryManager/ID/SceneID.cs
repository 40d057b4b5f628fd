/*
 * Names the play scenes as plain enum values; Street is 0, the default.
 */
namespace Obmelia.PlayScene
{
    public enum SceneID
    {
        Street, Map, MapEvent, Gallery, LivingRoom, LivingRoomEvent, LightHouseScene, MaterialShop,
        Date_MaterialShop, PictureBookPanelMap,
    }
}
