/*
 * VAT query payload asking for the definitions valid on one reference date within the tenant.
 */
using System;
using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("Query request for VAT details. If the ReferenceDate is set, the list of VAT definitions valid for the specified date is returned. If the ReferenceDate is NOT set, a list of VAT definitions which is valid at the time of the request is returned. (Equal to ReferenceDate = DateTime.Now)")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class VatQueryMsgDto : IxteRioMsgDtoBase
    {
        /// <summary>
        /// An Int64 cannot be null, so an unset date shows up as 0. Per the class description, an
        /// unset date means the time of the request.
        /// </summary>
        [Description("Date for which valid VAT detail objects are requested. The date must be set as UNIX EPOCH (Unix time)")]
        public Int64 ReferenceDate {get;set;}
    }
}
