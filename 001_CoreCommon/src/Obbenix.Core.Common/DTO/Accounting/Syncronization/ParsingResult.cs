using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obbenix.Core.Common.DTO.Accounting.Syncronization
{
    public class ParsingResult
    {
        // gelesene Datei als DataSet-XML mit Schema
        public string Dataset { get; set; }
        public Template Template { get; set; }
        public IList<ParsedPosting> Postings { get; set; }
    }

    public class ParsedPosting
    {
        public DateTime Date { get; set; }
        public string AccountCode { get; set; }
        public string VatCode { get; set; }
        public string Text { get; set; }
        public decimal Amount { get; set; }
        public decimal? FcAmount { get; set; }
        public string CurrencyCode { get; set; }
        public bool IsDebit { get; set; }
        public decimal? Balance { get; set; }
        public decimal? FcBalance { get; set; }
        public decimal? FcDebit { get; set; }
        public decimal? FcCredit { get; set; }
        public decimal? ExchangeRate { get; set; }
        public bool IsValid { get; set; }

        // aus CAMT-Auszügen
        public Guid? TransactionId { get; set; }
        public string PartyName { get; set; }
        public int PersonRole { get; set; }
        public DateTime ValueDate { get; set; }
        public string ReferenceNumber { get; set; }
        public string AdditionalInfo { get; set; }
        public int ReportId { get; set; }
        public string RemittanceInfo { get; set; }
        public bool? IsDebtorPayment { get; set; }
        public decimal? CalculatedAmount { get; set; }
        public decimal? CalculatedFcAmount { get; set; }
        public decimal? CalculatedRate { get; set; }
    }

    // Vorschau der Synchronisation: Buchung der Datei mit der gefundenen Buchung und den Befunden
    public class SynchronizationPosting : ParsedPosting
    {
        public Guid? PostingId { get; set; }
        public int? DocNum { get; set; }
        // die Befunde gehen mit ihrer Klasse (JSON $type) zum Client: IPostingError allein lässt sich nicht anlegen
        [JsonProperty(ItemTypeNameHandling = TypeNameHandling.Auto)]
        public IPostingError[] PostingErrors { get; set; } = new IPostingError[0];
    }
}
