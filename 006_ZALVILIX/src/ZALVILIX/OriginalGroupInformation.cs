/*
 * Group-level status of an earlier message, with its id, name id, reason and creation time.
 */
using System;

namespace ZALVILIX
{
    public class OriginalGroupInformation : IOriginalGroupInformation
    {
        public string OrgnlMsgId { get; set; }
        public string OrgnlMsgNmId { get; set; }
        public TransactionStatusCode GrpSts { get; set; }
        public string StatusResason { get; set; }
        public DateTime CreDtTm { get; set; }
        /// <summary>
        /// Nullable, so null means no global status was given, whereas GrpSts always holds some
        /// enum value.
        /// </summary>
        public TransactionStatusCode? GlobalGrpSts { get; set; }
    }
}
