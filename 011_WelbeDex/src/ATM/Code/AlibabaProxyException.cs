/*
 * Data-contract holder for an error message, which is not itself an Exception, plus an extension
 * that turns any Exception into one.
 */
using LORRADEX;
using System;
using System.Runtime.Serialization;

namespace ATM;

[DataContract]
public class AlibabaProxyException
{
    [DataMember]
    public string Reason { get; private set; }

    public AlibabaProxyException(string message)
    {
        Reason = message;
    }
}

public static class AlibabaProxyExceptionHelper
{
    /// <summary>
    /// Only Message is kept; type, stack trace and inner exceptions are dropped.
    /// </summary>
    public static AlibabaProxyException ToAlibabaException(this Exception exception)
    {
        return new AlibabaProxyException(exception.Message);
    }
}
