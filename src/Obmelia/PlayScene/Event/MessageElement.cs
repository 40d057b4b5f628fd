namespace Obmelia.PlayScene.Event
{
    // A line the events show: its text and what follows it (e.g. "：3")
    public class MessageElement
    {
        public string Text;
        /// <summary>
        /// Joined straight after Text with no separator, so it carries its own punctuation.
        /// </summary>
        public string ExtraText;
    }
}
