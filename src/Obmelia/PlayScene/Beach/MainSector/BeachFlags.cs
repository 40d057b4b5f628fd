namespace Obmelia.PlayScene.Beach.MainSector
{
    // Flags inside the beach intros (GameManager's intro checker keys them by intro and flag)
    public enum BeachFlagID { SeeWatermelonMan = 1, JuliaFirstMeetSunscreen = 2, Beach_34_Finish = 3 }

    /// <summary>
    /// Flag IDs for the Chungsim intro, read by BeachTattooGuy.RefreshTimely.
    /// </summary>
    public enum ChungsimFlagID { ChungsimTattooAreaSee = 1 }
}
