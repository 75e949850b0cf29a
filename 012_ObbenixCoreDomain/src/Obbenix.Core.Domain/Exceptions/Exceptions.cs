/*
 * Defines the base exception for business-rule errors, carrying a plain message.
 */
using System;

namespace Obbenix.Core.Domain
{
    public class DomainException : Exception
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create or derive from it
        /// with this message.
        /// </summary>
        internal DomainException(string businessMessage) : base(businessMessage)
        {

        }
    }
}
