/*
 * Holds one CAMT report record: the period it covers, the bank account number, IBAN and
 * alternative IBAN, a numeric type, a processed flag and a file identifier. Everything is set
 * through a constructor and stays settable.
 */
using System;

namespace Obbenix.Core.Server.Domain.CamtReports.DTO
{
    public class CamtReport
    {
        public CamtReport(int id, DateTime dateFrom, DateTime dateUntil, string bankAccountNumber, string iban, string altIban, int type, bool processed, string fileId)
        {
            Id = id;
            DateFrom = dateFrom;
            DateUntil = dateUntil;
            BankAccountNumber = bankAccountNumber;
            IBAN = iban;
            AltIban = altIban;
            Type = type;
            Processed = processed;
            FileId = fileId;
        }

        /// <summary>
        /// For records without an id yet, this chains to the full constructor, so Id becomes 0, the
        /// int default.
        /// </summary>
        public CamtReport(DateTime dateFrom, DateTime dateUntil, string bankAccountNumber, string iban, string altIban, int type, bool processed, string fileId)
            : this(default, dateFrom, dateUntil, bankAccountNumber, iban, altIban, type, processed, fileId)
        {
        }

        public int Id { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public string BankAccountNumber { get; set; }
        public string IBAN { get; set; }
        public string AltIban { get; set; }
        public int Type { get; set; }
        public bool Processed { get; set; }
        public string FileId { get; set; }
    }
}
