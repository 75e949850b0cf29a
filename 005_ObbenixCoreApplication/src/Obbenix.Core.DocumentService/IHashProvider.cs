/*
 * Declares a disposable hash that is fed bytes in chunks and returns the hash as a string.
 */
using System;

namespace Obbenix.Core.Server.DocumentService
{
    public interface IHashProvider: IDisposable
    {
        void AppendBytes(byte[] bytes);
        string GetHash();
    }
}
