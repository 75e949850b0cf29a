/*
 * Returns a new HashProvider on each call, so each caller owns and disposes its own instance.
 */
using System.Security.Cryptography;

namespace Obbenix.Core.Application.Services.DocumentService
{
    public class HashProviderFactory : IHashProviderFactory
    {
        public IHashProvider GetHashProvider()
        {
            return new HashProvider();
        }
    }
}
