/*
 * Exception type that passes its message, and optionally an inner exception, unchanged to
 * Exception.
 */
using LORRADEX;
using System;

namespace ATM;

public class AlibabaErrorException : Exception
{
    public AlibabaErrorException(string message)
        : base(message)
    {
    }

    public AlibabaErrorException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
