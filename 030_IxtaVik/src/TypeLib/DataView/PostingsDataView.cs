/*
 * Holds one posting row as a plain set of settable properties with no logic of its own, so any
 * unset value keeps its type default: Guid.Empty for the three Guid keys, zero for numbers, false
 * for flags, null for strings and DateTime.MinValue for dates. It is the row type that
 * PostingsDataViewManager binds to.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Data;
using System.Xml.Serialization;
using Microsoft.SqlServer.Server;

namespace IxtaVik.DataView
{
    /// <summary>
    /// Class that represents any posting attribute.
    /// </summary>
    public class PostingDataView
    {
        /// <summary>
        /// These three keys are Guids, unlike the int keys further down, so an unset one equals
        /// Guid.Empty rather than zero.
        /// </summary>
        public Guid postingID { get; set; }
        public Guid transactionFID { get; set; }
        public Guid invoiceFID { get; set; }
        public int vatFID { get; set; }
        public int costCenterFID { get; set; }
        public int currencyFID { get; set; }
        /// <summary>
        /// Amounts use decimal, so currency sums keep exact base-ten digits instead of binary
        /// floating-point rounding.
        /// </summary>
        public decimal amount { get; set; }
        public decimal fcAmount { get; set; }
        public decimal vatFcAmount { get; set; }
        public bool isDebit { get; set; }
        public decimal grossAmount { get; set; }
        public int personRoleFID { get; set; }
        public int postingIndex { get; set; }
        public int docNum { get; set; }
        public System.DateTime docDate { get; set; }
        public string docType { get; set; }
        public string accountCode { get; set; }
        public string contraAccount { get; set; }
        public string costCenterCode { get; set; }
        public int partyNum { get; set; }
        public int invoiceNum { get; set; }
        public string text { get; set; }
        /// <summary>
        /// Separate debit and credit totals sit beside the isDebit flag and grossAmount; nothing
        /// here keeps them consistent, so whatever fills the row decides how they relate.
        /// </summary>
        public decimal debitGrossAmount { get; set; }
        public decimal creditGrossAmount { get; set; }
        public decimal vatAmount { get; set; }
        public string vatCode { get; set; }
        public string currencyCode { get; set; }
        public decimal grossFcAmount { get; set; }
        public decimal exchangeRate { get; set; }
        public string freeCode { get; set; }
        public string userName { get; set; }
        public DateTime modifyDate { get; set; }
        public bool isConfirmed { get; set; }
        public bool isInvisible { get; set; }
        public decimal vatPercent { get; set; }
        public System.DateTime invoiceDate { get; set; }
        public string partyName { get; set; }
        public int transactionTypeFID { get; set; }
        public string freeInvoiceNum { get; set; }
        public string freePartyNum { get; set; }
        public decimal debitFcAmount { get; set; }
        public decimal creditFcAmount { get; set; }
        public int accountFID { get; set; }
        public int vatAccountFID { get; set; }
        public int userFID { get; set; }
        public int postingTypeFID { get; set; }
        public bool isDeleted { get; set; }
        public bool hasAnyDocument { get; set; }
    }
}
