/*
 * Declares a method returning an IBCManager plus a read-only Information string.
 */
namespace SelviRel
{
    public interface IBCServerSettings
    {
        IBCManager CreateManager();

        string Information { get; }
    }
}
