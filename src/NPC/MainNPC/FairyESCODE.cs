namespace Obmelia.PlayScene.Shrine.MainSector
{
    // Score codes of the shrine's fairy scenes (chapter, scene, part).
    public enum FairyESCODE { c14_y07_h07 }
}
