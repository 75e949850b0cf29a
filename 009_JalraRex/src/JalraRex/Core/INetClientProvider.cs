/*
 * Exposes a settable TzNetClient and a method that returns a TzNetClient.
 */
namespace JalraRex.Core
{
    public interface INetClientProvider
    {
        TzNetClient TZ_CI { get; set; }
        TzNetClient GetClone();
    }
}
