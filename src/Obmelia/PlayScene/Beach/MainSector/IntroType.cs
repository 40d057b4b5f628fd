namespace Obmelia.PlayScene.Beach.MainSector
{
    // Intro scenes of the beach; the value is the intro's index in the intro flags.
    public enum IntroType
    {
        /// <summary>
        /// Each value is fixed by the intro's flag index. Renumbering would point at other flags.
        /// </summary>
        Play_006_Beach_Main = 6,
        Play_030_Beach = 30,
        Town_032_6_Chungsim = 32,
        Play_033_Beach = 33,
        Play_035_Beach = 35,
        Play_053_Beach_Main_SpecialTalk = 53,
    }
}
