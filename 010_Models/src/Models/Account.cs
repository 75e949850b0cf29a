/*
 * Holds one account's settings and figures as plain properties, with no logic beyond the starting
 * values that the initializer and constructor set.
 */
namespace NorteNix.Models
{
    public class Account
    {

        /// <summary>
        /// Starts true through its initializer, which runs before the constructor body; every other
        /// flag starts false.
        /// </summary>
        public bool inclInValuation { get; set; } = true;

        /// <summary>
        /// Sets the four identifier fields to -1, which sets them apart from the int default 0;
        /// accTypeFID gets no value here and starts at 0.
        /// </summary>
        public Account()
        {
            id = -1;
            currencyFID = -1;
            vatFID = -1;
            costCenterFID = -1;
        }

        public int id { get; set; }

        public int accTypeFID { get; set; }

        public int currencyFID { get; set; }

        public int vatFID { get; set; }

        public int costCenterFID { get; set; }

        public string code { get; set; }

        public string name { get; set; }

        public bool isMoneyAcc { get; set; }

        public bool isCcRequired { get; set; }

        public bool noDirectPosting { get; set; }

        public bool noAccDetails { get; set; }

        public bool isInactiv { get; set; }

        public decimal balance { get; set; }

        public decimal balanceFC { get; set; }

        public decimal balanceCF { get; set; }

        public decimal balanceCFFC { get; set; }

        public string accountTypeName { get; set; }

        public decimal creditAmount { get; set; }

        public int creditPostingsCount { get; set; }

        public decimal debitAmount { get; set; }

        public int debitPostingsCount { get; set; }

        public decimal startingBalance { get; set; }
        public decimal startingBalanceFC { get; set; }
    }
}
