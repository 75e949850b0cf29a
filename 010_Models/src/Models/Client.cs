/*
 * Holds a client's master data, its settings flags and its lists of fiscal years and VAT periods;
 * the constructor's defaults are its only logic.
 */
using System;
using System.Collections.Generic;

namespace NorteNix.Models
{
    public class Client
    {
        public Client()
        {
            // The identifiers start at Guid.Empty and -1; backupTS and lastTimestamp get nothing
            // here, so they start at DateTime.MinValue.
            guid = Guid.Empty;
            id = -1;
            fiscalYearFID = -1;
            currencyFID = -1;

            // Both lists exist from construction, so a new client has zero fiscal years and zero
            // VAT periods instead of null lists.
            fiscalYears = new List<FiscalYear>();
            vatPeriods = new List<VATPeriod>();
        }

        public int id { get; set; }
        public Guid guid { get; set; }
        public int fiscalYearFID { get; set; }
        public int currencyFID { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public string person { get; set; }
        public string city { get; set; }
        public string street { get; set; }
        public string remarks { get; set; }
        public string telephone { get; set; }
        public string zip { get; set; }
        public string vatNumber { get; set; }
        public DateTime backupTS { get; set; }
        public DateTime lastTimestamp { get; set; }
        public bool isDiscountSwissRounded { get; set; }
        public bool isKCSwissRounded { get; set; }
        public bool isTemplate { get; set; }
        public bool isVATSwissRounded { get; set; }
        public bool vatAgreed { get; set; }
        public bool vatPaymentBased { get; set; }
        public bool vatRequired { get; set; }
        public bool vatSimplefied { get; set; }
        public bool isCurrent { get; set; }
        public bool isPasswordProtected { get; set; }
        public bool isLastUsedClient { get; set; }
        public string currencyCode { get; set; }
        public bool creditorFreeInvoiceNumberUniqueAndAscending { get; set; }
        public bool debtorFreeInvoiceNumberUniqueAndAscending { get; set; }

        /// <summary>
        /// Declared as IList, so a caller may assign any list type, including an array, whose Add
        /// throws NotSupportedException.
        /// </summary>
        public IList<FiscalYear> fiscalYears { get; set; }
        public IList<VATPeriod> vatPeriods { get; set; }
    }
}
