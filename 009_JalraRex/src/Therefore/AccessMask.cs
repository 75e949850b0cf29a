/*
 * Wraps a single long permission mask value for JSON payloads.
 */
namespace Therefore
{
    public class AccessMask
    {
        public long Value { get; set; }
    }
}
