/*
 * Exception type that carries only a caller-supplied message and adds no data.
 */
namespace Obbenix.Core.Application.Exceptions
{
    using System;

    public class BankAccountNotFoundException : Exception
    {
        public BankAccountNotFoundException(string message) : base(message)
        {
        }
    }
}
