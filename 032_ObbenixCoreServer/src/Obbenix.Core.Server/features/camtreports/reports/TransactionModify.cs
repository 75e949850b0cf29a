/*
 * Holds a transaction id with an optional Confirmed flag and an optional Date.
 */
using System;
using Obbenix.Core.Data.Model;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public class TransactionModify
    {
        public Guid TransactionId { get; set; }
        public bool? Confirmed { get; set; }
        public DateTime? Date { get; set; }
    }
}
