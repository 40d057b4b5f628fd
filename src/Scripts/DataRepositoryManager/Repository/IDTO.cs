namespace Obmelia
{
    // A repository's single data object.
    public interface IDTO
    {
        IDTO Clone();
    }

    // A repository entry keyed by an ID enum.
    public interface IDTO<K>
    {
        K ID { get; }
        IDTO<K> Clone();
    }
}
