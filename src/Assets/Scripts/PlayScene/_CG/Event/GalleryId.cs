/*
 * Gallery entry IDs; TipsCanvas.OpenFastView keeps one as its shown thumbnail.
 */
namespace Obmelia.GameSystem
{
    public enum GalleryId { AvgCharacter_20104111_1 }
}
