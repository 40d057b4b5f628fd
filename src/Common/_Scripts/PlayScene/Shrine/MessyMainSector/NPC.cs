namespace Obmelia.PlayScene
{
    // The people who speak in the spots' dialogues
    public class NPC
    {
        public enum ID { Maria_Messy, Yoshiko }
    }
}
