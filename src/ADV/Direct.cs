namespace ADV
{
    // Which way a figure faces
    public enum Direct { Left, Right }
}
