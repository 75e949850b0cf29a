/*
 * Declares creating a new hash provider.
 */
namespace Obbenix.Core.Server.DocumentService
{
    public interface IHashProviderFactory
    {
        IHashProvider GetHashProvider();
    }
}
