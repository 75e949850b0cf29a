/*
 * Holds one fiscal year: its name, two date ranges, several default settings, a closed flag and
 * its Transactions collection, which stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Obbenix.Core.Data.Model
{
    public class FiscalYear
    {
        #region Properties

        public int FiscalYearID { get; set; }
        public int ClientFID { get; set; }
        public int DefDocumentNumberFID { get; set; }
        public DateTime defValuationDate { get; set; }
        public bool DefUseDailyRates { get; set; }
        public int DefBudgetFID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Every DateTime here defaults to DateTime.MinValue; nothing orders DateFrom before
        /// DateUntil or ties that range to DocdateFrom and DocdateUntil.
        /// </summary>
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
        public DateTime DocdateFrom { get; set; }
        public DateTime DocdateUntil { get; set; }
        public bool ClosedFlag { get; set; }
        public int UserFID { get; set; }
        public DateTime ModifyDate { get; set; }

        public ICollection<Transaction> Transactions { get; set; }

        #endregion Properties
    }
}
