using System;
using System.Collections.Generic;

namespace ZALVILIX.camt
{
    public interface ICamtManager
    {
        GroupHeader GrpHdr { get; }
        List<IBLevelItem> BLevelItems { get; }
    }

    /// <summary>
    /// B-Level eines camt-Dokuments: Stmt (camt.053) oder Ntfctn (camt.054)
    /// </summary>
    public interface IBLevelItem
    {
        string AccounId { get; set; }
        string IBAN { get; set; }
        DateTime CreationDate { get; set; }
        string Id { get; set; }
        int SequenceNumber { get; set; }
        List<Entry> Entries { get; set; }
    }

    public interface IAmountEntity
    {
        decimal Amount { get; set; }
        decimal FcAmount { get; set; }
        decimal ExchangeRate { get; set; }
        string Currency { get; set; }
        CreditDebitCode CreditDebitCode { get; set; }
    }

    public enum CreditDebitCode
    {
        UNKNOWN,
        CRDT,
        DBIT,
        // Namen, unter denen die Aufrufer (005, 015) dieselben Werte verwenden
        // Debit: Sicht der Buchhaltung (005 CamtStatementSource): eine Gutschrift der Bank ist die Sollbuchung auf dem
        // Bankkonto, die Zahlung eines Debitors, der Name der Gegenpartei steht beim Dbtr (wie in der älteren Fassung,
        // die CRDT nennt); debitor: Sicht des Auszugs (015 ReconciliationManager: Belastung, an einen Lieferanten)
        Debit = CRDT,
        debitor = DBIT,
        creditor = CRDT,
        notProvided = UNKNOWN,
        UNKW = UNKNOWN,
    }

    public enum EntryStatus
    {
        BOOK,
        PDNG,
        INFO,
        // Namen, unter denen die Aufrufer (005, 015) denselben Wert verwenden
        Booked = BOOK,
        booked = BOOK,
        BOOKED = BOOK,
    }

    public class TransactionDetails : IAmountEntity
    {
        public TransactionDetails()
        {
            RltdPties = new RelatedParties();
            Charges = new List<ChargeRecord>();
        }

        public decimal Amount { get; set; }
        public decimal FcAmount { get; set; }
        public decimal ExchangeRate { get; set; } = 1.0M;
        public string Currency { get; set; }
        public CreditDebitCode CreditDebitCode { get; set; }
        public string AcctSvcrRef { get; set; }
        public string PaymentID { get; set; }
        public string EndToEndID { get; set; }
        public RelatedParties RltdPties { get; set; }
        public string SubFmlyCd { get; set; }
        public string Ref { get; set; }
        public string RemittanceInfo { get; set; }
        public List<ChargeRecord> Charges { get; set; }
    }
}
