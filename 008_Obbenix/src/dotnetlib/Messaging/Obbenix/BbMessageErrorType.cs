/*
 * Lists the kinds of error message; an unset field of this type reads as All, the zero value.
 */
using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("IxteRio Error Message Types.")]
    public enum BbMessageErrorType
    {
        All,
        ValidationFailed,
        ProcessingFailure,
        Fatal,
        Unknown
    }
}
