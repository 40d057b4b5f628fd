namespace Obmelia.PlayScene.Mission.Deliver
{
    // The story scenes the missions play (scenario label Scene.<id>)
    public enum CommonSceneEventID
    {
        None, Ema_Kick_Out, ShrineClean_2, Yukari_Fix_Ema, Rokki_NewGarden2, Rokki_NewGarden2_Repeat,
    }
}
