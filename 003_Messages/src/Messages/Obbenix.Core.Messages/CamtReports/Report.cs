/*
 * Holds one report as plain settable properties: a date range, account number, IBAN, text content,
 * an integer type and a processed flag, with no validation.
 */
using System;

namespace Obbenix.Core.Messages.CamtReports
{
    public class Report
    {
        public int camtReportId { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateUntil { get; set; }

        public string BankAccountNumber { get; set; }

        public string IBAN { get; set; }

        public string Content { get; set; }

        public int Type { get; set; }

        public bool Processed { get; set; }
    }
}
