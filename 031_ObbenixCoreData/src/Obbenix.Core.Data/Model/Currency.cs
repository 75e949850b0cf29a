/*
 * Holds one currency's codes, name, Rate, Unit and two integer account fields; Rate and Unit are
 * decimals starting at 0, and the string fields start as null.
 */
using System.Security.Cryptography;

namespace Obbenix.Core.Data.Model
{
    public class Currency
    {
        #region Properties

        public int CurrencyID { get; set; }
        public int clientFID { get; set; }
        public int ProfitAccountFID { get; set; }
        public int LossAccountFID { get; set; }
        public string IsoCode { get; set; }
        public string Symbol { get; set; }
        public string Name { get; set; }
        public decimal Rate { get; set; }
        public decimal Unit { get; set; }

        #endregion Properties
    }
}
