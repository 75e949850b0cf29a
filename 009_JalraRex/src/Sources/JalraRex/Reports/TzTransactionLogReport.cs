/*
 * Builds a transaction log report. It lists each transaction document's versions in the current
 * fiscal year, labelled created or edited, and adds a deleted row when a document's last version
 * is flagged deleted. CreateFilter must run before GetDataMember, because it adds and fills the
 * date-range and showOnlyModified values that GetDataMember casts out of FilterRow. GetDataMember
 * reads the client's invoice-number settings, the transaction versions and the debit totals per
 * transaction. It groups the versions by document number and ends with rows sorted by modification
 * date, with their amounts filled in.
 */
using System;
using System.Collections.Generic;
using System.Data;

using IxtaVik;

namespace JalraRex
{
  class TzTransactionLogReport : TzGLReport
  {
    #region ENUM

    /// <summary>
    /// Stored as modifyState and, through ToString, as modifyStateName, so renaming a member
    /// changes the text in modifyStateName.
    /// </summary>
    private enum TransactionModifyState
    {
      created,
      edited,
      deleted
    }

    #endregion

    #region PROPERTIES

    internal override TzReportType Type { get { return TzReportType.rptTransactionLog; } }

    #endregion

    #region FUNCTIONS

    /// <summary>
    /// Extends the base filter table; if the base call or the date lookup fails, that error is
    /// returned at once.
    /// </summary>
    internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
    {
      TzCommandError error = base.CreateFilter(TZ_CI);
      if (error != TzCommandError.Ok)
        return error;

      m_reportFilter.Columns.Add("dateFrom", typeof(DateTime));
      m_reportFilter.Columns.Add("dateUntil", typeof(DateTime));
      m_reportFilter.Columns.Add("showOnlyModified", typeof(bool));

      // Both dates start at the current time and are passed by ref so GetDates can supply the
      // default range; on failure the new columns exist but hold no values.
      DateTime dateFrom = DateTime.Now, dateUntil = DateTime.Now;
      error = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
      if (error != TzCommandError.Ok)
        return error;

      FilterRow["dateFrom"] = dateFrom;
      FilterRow["dateUntil"] = dateUntil;
      // Modified-only is the default, so documents with a single undeleted version stay hidden
      // until the user clears it.
      FilterRow["showOnlyModified"] = true;

      return TzCommandError.Ok;
    }

    /// <summary>
    /// Adds nothing to the base handling; the three columns added in CreateFilter get no extra
    /// treatment here.
    /// </summary>
    internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
    {
      TzCommandError error = base.GetFilter(TZ_CI, dtFilter);

      return error;
    }

    internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
    {
      TzCommandError error = TzCommandError.Ok;

      // These casts rely on CreateFilter having filled the row; a DBNull value would throw
      // InvalidCastException.
      DateTime dateFrom = (DateTime)FilterRow["dateFrom"];
      DateTime dateUntil = (DateTime)FilterRow["dateUntil"];

      bool showOnlyModified = (bool)FilterRow["showOnlyModified"];

      // If any select below fails, m_dataMember is left as this table with columns only and no
      // rows.
      m_dataMember = new DataTable("Transaction");
      m_dataMember.Columns.Add("transactionID", typeof(System.Guid));
      m_dataMember.Columns.Add("docNum", typeof(Int32));
      m_dataMember.Columns.Add("modifyDate", typeof(System.DateTime));
      m_dataMember.Columns.Add("userName", typeof(System.String));
      m_dataMember.Columns.Add("modifyState", typeof(Int32));
      m_dataMember.Columns.Add("modifyStateName", typeof(System.String));
      m_dataMember.Columns.Add("isDeleted", typeof(System.Boolean));
      m_dataMember.Columns.Add("amount", typeof(System.Decimal));
      m_dataMember.Columns.Add("personRole", typeof(Int32));
      m_dataMember.Columns.Add("invoiceNum", typeof(System.String));

      TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
      TzDataTable settingsTable = null;

      // die Kennzeichen der Rechnungsnummern stehen in diesem Schema in den Vorgaben des Mandanten (IsDefault)
      dbm.Table = TzTable.IsDefault;
      dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.isCustomerUseInvoiceNum | TzIsDefaultFilter.isSupplierUseInvoiceNum;

      dbm.Criteria.Add(TzIsDefaultFilter.tabClientsFID, TzSQLOperator.Eq, TZ_CI.ClientID, true);

      error = dbm.dbSelect(out settingsTable);
      if (error != TzCommandError.Ok)
        return error;

      // Relies on the client having at least one defaults row; its two flags later decide which
      // invoice-number field customers and suppliers show.
      bool isCustomerUseInvoiceNum = settingsTable.Rows[0][TzIsDefaultFilter.isCustomerUseInvoiceNum].BooleanValue;
      bool isSupplierUseInvoiceNum = settingsTable.Rows[0][TzIsDefaultFilter.isSupplierUseInvoiceNum].BooleanValue;

      TzDataTable transactionTable = null;
      dbm.Table = TzTable.Transaction;
      dbm.SelFlt = dbm.SelFlt.All;
      dbm.FrnFlt = dbm.FrnFlt.Empty | TzTransactionFrnFilter.j73tabUserName | TzTransactionFrnFilter.modifyUserName | TzTransactionFrnFilter.freeInvoiceNum | TzTransactionFrnFilter.invoiceNum | TzTransactionFrnFilter.personRole;

      dbm.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.Eq, TZ_CI.FiscalYearID, true);
      // The grouping below keeps this order, so index 0 of each document's list is the earliest
      // version and is labelled created.
      dbm.Order.Add(TzTransactionFilter.modifyDate);

      error = dbm.dbSelect(out transactionTable);
      if (error != TzCommandError.Ok)
        return error;

      DataTable postingTable;
      dbm.Table = TzTable.Posting;
      // der Betrag des Belegs: die Summe seiner Soll-Buchungen mit Steuer (eine Gruppierung nach MWST-Rechnung und Beträge
      // in Buchungswährung hat dieses Schema nicht)
      dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.transactionFID;
      // Sums amount and vatAmount per transactionFID; the final loop adds the two sums together.
      dbm.SumFlt = dbm.SumFlt.Empty | TzPostingFilter.amount | TzPostingFilter.vatAmount;
      dbm.GrpFlt = dbm.GrpFlt.Empty | TzPostingFilter.transactionFID;

      dbm.Criteria.Add(TzPostingFrnFilter.fiscalYearFID, TzSQLOperator.Eq, TZ_CI.FiscalYearID, true);
      dbm.Criteria.Add(TzPostingFilter.isDebit, TzSQLOperator.Eq, true, true);
      error = dbm.dbSelect(out postingTable);
      if (error != TzCommandError.Ok)
        return error;

      // Maps docNum to its versions in modifyDate order; more than one entry means the document
      // was edited.
      Dictionary<int, List<TzDataRow>> transactions = new Dictionary<int, List<TzDataRow>>();
      foreach (TzDataRow row in transactionTable.Rows)
      {
        int transactionDocNum = row[TzTransactionFilter.docNum].IntValue;

        List<TzDataRow> currentTransactions = null;
        if (transactions.ContainsKey(transactionDocNum))
          currentTransactions = transactions[transactionDocNum];
        else
        {
          currentTransactions = new List<TzDataRow>();
          transactions.Add(transactionDocNum, currentTransactions);
        }

        currentTransactions.Add(row);
      }

      foreach (int docNum in transactions.Keys)
      {
        List<TzDataRow> currentTransaction = transactions[docNum];

        for (int i = 0; i < currentTransaction.Count; i++)
        {
          TzDataRow dataRow = currentTransaction[i];

          DateTime dateOfCreation_Modification = dataRow[TzTransactionFilter.modifyDate].DateTimeValue;
          DateTime transactionDate = dataRow[TzTransactionFilter.transactionDate].DateTimeValue;

          DataRow newRow = m_dataMember.NewRow();

          // Created and edited rows are filtered by transaction date, not by modification date.
          // Example: with showOnlyModified set, a document with one undeleted version is skipped,
          // while one with two versions yields both rows. A row left out is still filled below and
          // can serve as the source of a delete row.
          if ((transactionDate >= dateFrom) && (transactionDate <= dateUntil))
          {
            // if it's create OR edit different than before delete --> add row
            if ((!showOnlyModified || dataRow[TzTransactionFilter.isDeleted].BooleanValue || currentTransaction.Count > 1))
              m_dataMember.Rows.Add(newRow);
          }

          // Every later version counts as an edit: three versions give created, edited, edited.
          TransactionModifyState state = TransactionModifyState.created;
          // if we found something in list and current is not first - is edit
          if (i > 0)
            state = TransactionModifyState.edited;

          newRow["transactionID"] = dataRow[TzTransactionFilter.transactionID].GuidValue;
          newRow["docNum"] = docNum;
          newRow["modifyDate"] = dateOfCreation_Modification;
          newRow["userName"] = dataRow[TzTransactionFrnFilter.modifyUserName].StringTrimValue;
          newRow["isDeleted"] = dataRow[TzTransactionFilter.isDeleted].BooleanValue;
          newRow["modifyState"] = state;
          newRow["modifyStateName"] = state.ToString();

          newRow["personRole"] = dataRow[TzTransactionFrnFilter.personRole].IntValue;
          // For customers and suppliers the per-client flag picks invoiceNum or freeInvoiceNum;
          // any other role leaves invoiceNum empty and stores role 1.
          if (dataRow[TzTransactionFrnFilter.personRole].IntValue == (int)TzPersonRole.persRoleCustomer)
          {
            if (isCustomerUseInvoiceNum)
              newRow["invoiceNum"] = dataRow[TzTransactionFrnFilter.invoiceNum].StringTrimValue;
            else
              newRow["invoiceNum"] = dataRow[TzTransactionFrnFilter.freeInvoiceNum].StringTrimValue;
          }
          else if (dataRow[TzTransactionFrnFilter.personRole].IntValue == (int)TzPersonRole.persRoleSupplier)
          {
            if (isSupplierUseInvoiceNum)
              newRow["invoiceNum"] = dataRow[TzTransactionFrnFilter.invoiceNum].StringTrimValue;
            else
              newRow["invoiceNum"] = dataRow[TzTransactionFrnFilter.freeInvoiceNum].StringTrimValue;
          }
          else
            newRow["personRole"] = 1;


          //for sql query on combit to have a mechanism to identify first and last transaction edits
          if (i == currentTransaction.Count - 1)
          {
            //this is last transaction edit in list while it is deleted -> mark edit with deleted flag
            if (dataRow[TzTransactionFilter.isDeleted].BooleanValue)
            {
              //lets add delete row //adding all other params
              DateTime deleteDate = dataRow[TzTransactionFilter.dateOfCreation].DateTimeValue;

              // The delete row is dated by the last version's dateOfCreation and added only when
              // that date is in range, whether or not newRow itself was added.
              DataRow deleteRow = m_dataMember.NewRow();
              if ((deleteDate >= dateFrom) && (deleteDate <= dateUntil))
              {
                m_dataMember.Rows.Add(deleteRow);
              }
              // Copies every column from newRow, including invoice number and amount fields,
              // before the date, user and state are overridden.
              foreach (DataColumn column in m_dataMember.Columns)
              {
                deleteRow[column] = newRow[column];
              }

              deleteRow["modifyDate"] = deleteDate;
              // The deleting user comes from j73tabUserName, while other rows use modifyUserName.
              deleteRow["userName"] = dataRow[TzTransactionFrnFilter.j73tabUserName].StringTrimValue;
              deleteRow["isDeleted"] = dataRow[TzTransactionFilter.isDeleted].BooleanValue;
              deleteRow["modifyState"] = TransactionModifyState.deleted;
              deleteRow["modifyStateName"] = TransactionModifyState.deleted.ToString();
            }
          }
        }
      }

      transactions.Clear();

      // An empty filter selects all rows, sorted ascending by modifyDate; importing them into an
      // empty clone makes that the final row order.
      DataRow[] allRows = m_dataMember.Select("", "modifyDate");
      DataTable newTable = m_dataMember.Clone();

      foreach (DataRow row in allRows)
      {
        // Looks up the transaction's debit total by its GUID; amount becomes amount plus
        // vatAmount, e.g. 100 and 19 give 119, and stays DBNull when no debit posting exists.
        DataRow[] correct = postingTable.Select(string.Format("transactionFID = '{0}'", row["transactionID"]));
        if (correct.Length > 0)
          row["amount"] = (decimal)correct[0]["amount"] + (decimal)correct[0]["vatAmount"];

        newTable.ImportRow(row);
      }

      // The sorted copy replaces the unsorted table as the report data.
      m_dataMember = newTable;

      return TzCommandError.Ok;
    }

    #endregion
  }

}
