/*
 * Holds one report record with a date range, account identifiers, a file identifier, an integer
 * Type and a Processed flag.
 */
using System;

namespace Obbenix.Core.Data.Model
{
    public class CamtReport
    {
        #region Properties

        public int CamtReportId { get; set; }
        public int ClientId { get; set; }
        /// <summary>
        /// DateFrom and DateUntil default to DateTime.MinValue, and nothing here checks that
        /// DateFrom comes before DateUntil.
        /// </summary>
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public string BankAccountNumber { get; set; } = string.Empty;
        public string IBAN { get; set; } = string.Empty;
        public string AltIban { get; set; } = string.Empty;
        public string FileId { get; set; } = string.Empty;
        public int Type { get; set; }
        public bool Processed { get; set; }

        #endregion Properties
    }
}
