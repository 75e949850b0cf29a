/*
 * Flush modes with values 0 to 4, ordered like zlib's, from no flush to finish.
 */
namespace LanviRa.EBICS
{
    public enum FlushType
    {
        None,
        Partial,
        Sync,
        Full,
        Finish
    }
}
