using System;
using System.Collections.Generic;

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
    }
}
