namespace object_data
{
    // The states an event puts the player's figure in: free (Meta) or carried along with a moving object
    public enum PlayerTransition { Meta, ToMoveObject }
}
