namespace Obmelia.PlayScene.Event
{
    // A talk event's dialogue while it plays
    public abstract partial class MonoBehaviourEventBase
    {
        /// <summary>
        /// Nothing in this base assigns it. It is held for the talk event's dialogue.
        /// </summary>
        public GPM.DialogueView.DialogueViewModel _dialogueView;
    }
}
