using System;

namespace Obbenix.Core.Data.Model
{
    // Kurs einer Währung ab einem Datum
    public class CurrencyRate
    {
        public int CurrencyRateID { get; set; }
        public int CurrencyFID { get; set; }
        public DateTime DateFrom { get; set; }
        public decimal Rate { get; set; }

        public Currency Currency { get; set; }
    }
}
