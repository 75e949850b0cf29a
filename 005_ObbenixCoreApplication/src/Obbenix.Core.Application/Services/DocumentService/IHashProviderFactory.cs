/*
 * Declares a factory that hands out an IHashProvider instance.
 */
namespace Obbenix.Core.Application.Services.DocumentService
{
    public interface IHashProviderFactory
    {
        IHashProvider GetHashProvider();
    }
}
