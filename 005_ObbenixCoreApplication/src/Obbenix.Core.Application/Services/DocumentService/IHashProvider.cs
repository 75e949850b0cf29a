/*
 * Declares a disposable hash builder that is fed byte arrays and read out as a string.
 */
using System;

namespace Obbenix.Core.Application.Services.DocumentService
{
    public interface IHashProvider : IDisposable
    {
        void AppendBytes(byte[] bytes);
        string GetHash();
    }
}
