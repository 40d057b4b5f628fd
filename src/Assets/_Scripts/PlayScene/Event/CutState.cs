namespace Dordezo
{
    // Camera cut of a talk: the default view or a close-up cut.
    public enum CutState
    {
        Default,
        Cut,
    }
}
