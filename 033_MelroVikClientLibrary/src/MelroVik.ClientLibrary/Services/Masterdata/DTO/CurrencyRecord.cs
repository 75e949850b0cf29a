/*
 * Holds one rate between two symbols for an exchange date, with an integer Units beside the
 * decimal Rate.
 */
using System;

namespace MelroVik.ClientLibrary.Services.Masterdata.DTO
{
    public class CurrencyRecord
    {
        public decimal Rate { get; set; }
        public string FromSymbol { get; set; }
        public string ToSymbol { get; set; }
        public DateTime ExchangeDate { get; set; }
        public int Units { get; set; }
    }
}
