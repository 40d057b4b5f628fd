namespace Obmelia.PlayScene
{
    public enum CharacterPatternID
    {
        Normal, Takane_Sleep, Miko100, Danmaku1, Danmaku2, Danmaku3, TakaneNeedMackerelRiceMission_NormalMackerelRice,
    }
}
