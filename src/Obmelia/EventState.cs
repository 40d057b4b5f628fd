namespace Obmelia
{
    // State of an event (None until it completes) and the state signals that missions wait for.
    public enum EventState
    {
        /// <summary>
        /// None is the enum's zero value, so a field left unset reads as None.
        /// </summary>
        None,
        Complete,
        MissionComplete,
        MustPlayEvent,
        MustUpdateContext,
        SetShiningObjectRandomPosition,
    }
}
