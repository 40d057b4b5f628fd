namespace Obmelia.PlayScene.Mission.Deliver
{
    // How often the player has met Rokki in this play (the first talk differs from the repeats)
    public static class RokkiPlayerTalk
    {
        public static int Count => ActorManager.instance.CreatedCount(CharacterID.Rokki);
    }
}
