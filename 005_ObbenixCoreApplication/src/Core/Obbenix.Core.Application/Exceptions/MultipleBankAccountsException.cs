/*
 * Exception type that carries only a caller-supplied message and adds no data.
 */
namespace Obbenix.Core.Application.Exceptions
{
    using System;

    public class MultipleBankAccountsException : Exception
    {
        public MultipleBankAccountsException(string message) : base(message)
        {
        }
    }
}
