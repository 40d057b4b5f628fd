namespace Obmelia.PlayScene.Shrine.MainSector
{
    // Names of the score entries a scene code is recorded under.
    public static class ESCodeList
    {
        public const string STR_Y07_C14_H07_MINIGAME_PARTCLEAR = "Y07_C14_H07_MINIGAME_PARTCLEAR";
    }
}
