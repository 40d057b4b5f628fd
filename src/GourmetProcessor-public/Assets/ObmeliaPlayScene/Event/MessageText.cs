namespace Obmelia.PlayScene.Event
{
    // A message shown in the event balloon: where it stands, its text, the speaker's face number and its wrap width
    public class MessageText
    {
        public enum MessageType { Up, Town }

        public MessageType Type;
        public string Text;
        public int Face;
        public float WrapWidth;
    }
}
