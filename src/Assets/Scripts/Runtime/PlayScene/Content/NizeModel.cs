namespace Evlevex.PlayScene
{
    // State of Nize's guide tutorial: the message and input step it is on, and whether it is running.
    public class NizeModel : OdinSingleton<NizeModel>
    {
        public string MessageID = string.Empty;
        public string InputID = string.Empty;
        public bool IsNizeActive;

        public void EndNizeTutoSpritePose()
        {
            IsNizeActive = false;
            MessageID = string.Empty;
            InputID = string.Empty;
        }
    }
}
