/*
 * Defines a transaction for COM clients and a filter for listing transactions. ITransaction holds
 * a Guid key, references to the fiscal year, user, transaction type and number range, and a
 * document type, number and date. It also has a read-only modify date, a confirmation flag and a
 * postings list. ITransactionListReportFilter adds a date range and a transaction type to the base
 * report filter.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    #region ***** TRANSACTION INTERFACES *****

    /// <summary>
    /// Transaction interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("991F53B5-BD68-4A7E-8A61-7F7077F97DAC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITransaction
    {
        #region ITransaction Members

        [DispId(0)]
        Guid ID
        {
            get; set;
        }

        [DispId(1)]
        int FiscalYearFID
        {
            get; set;
        }

        [DispId(2)]
        int UserFID
        {
            get; set;
        }

        /// <summary>
        /// TransactionTypeFID here can be set and matches the filter's TransactionTypeFID by name
        /// and type.
        /// </summary>
        [DispId(3)]
        int TransactionTypeFID
        {
            get; set;
        }

        /// <summary>
        /// Document type.
        /// </summary>
        [DispId(4)]
        string DocType
        {
            get; set;
        }

        /// <summary>
        /// Document number.
        /// </summary>
        [DispId(5)]
        int DocNum
        {
            get; set;
        }

        /// <summary>
        /// Document date.
        /// </summary>
        [DispId(6)]
        DateTime DocDate
        {
            get; set;
        }

        /// <summary>
        /// Last modified.
        /// </summary>
        [DispId(7)]
        DateTime ModifyDate { get; }

        /// <summary>
        /// Indicates if the transaction is confirmed.
        /// </summary>
        [DispId(8)]
        bool IsConfirmed { get; }

        /// <summary>
        /// Postings contains in transaction.
        /// </summary>
        [DispId(9)]
        IList Postings { get; }

        /// <summary>
        /// NumRangeFID takes dispatch ID 10, after Postings, and IDs 11 to 99 stay free before
        /// Reset at 100.
        /// </summary>
        [DispId(10)]
        int NumRangeFID
        {
            get; set;
        }

        #endregion

        [DispId(100)]
        void Reset();
    }

    /// <summary>
    /// Inherits PrintCurrentDate and AdditionalTitle from IReportFilter and adds DateFrom,
    /// DateUntil and TransactionTypeFID.
    /// </summary>
    [ComVisible(true)]
    [Guid("657F41B1-6911-47C4-86AA-4CA56B63024E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITransactionListReportFilter : IReportFilter
    {
        /// <summary>
        /// DateFrom and DateUntil are DateTime values, which cross COM as OLE dates.
        /// </summary>
        [DispId(1)]
        DateTime DateFrom
        {
            get;
            set;
        }
        [DispId(2)]
        DateTime DateUntil
        {
            get;
            set;
        }

        [DispId(3)]
        int TransactionTypeFID
        {
            get;
            set;
        }
    }

    #endregion ***** TRANSACTION INTERFACES *****
}
