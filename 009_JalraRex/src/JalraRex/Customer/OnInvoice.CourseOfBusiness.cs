/*
 * Builds a per-party course-of-business table for one client: parties are selected by role flags,
 * widened with turnover, invoice-count, open-balance and payment-day columns, and filled from
 * several invoice queries. A dictionary from party ID to role to result row lets every aggregate
 * row be written straight into the matching output row, and a party with both role flags gets a
 * cloned second row when the requested role is Person. GetTurnOver is the shared grouped sum and
 * count query, reused for the current, previous, older and all-time buckets, each capped at a
 * limit date. GetLastPayment separately turns an invoice's latest posting into a payment
 * transaction row.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using IxtaVik;
using DradeRia;
using System.Linq;
using System.Web;

namespace JalraRex
{
  /// <summary>
  /// Static invoice commands: each takes its input table from TZ_CI, adds its result with
  /// AddOutTable and reports failure through the returned TzCommandError, stopping at the first
  /// code that is not csNoError.
  /// </summary>
  internal class OnInvoice : SQLTransaction
  {
    /// <summary>
    /// Returns one row per party and role with yearly turnovers and counts, the open balance up to
    /// the limit date and average payment days. The requested role decides both which parties are
    /// selected and whether the invoice queries filter by role; Person applies no role filter.
    /// </summary>
    internal static TzCommandError GetCourseOfBusiness(TzNetClient TZ_CI)
    {
      TzCommandError tzCommandError = 0;
      // The input must pass this check for the invoice table with personRoleFID before Rows[0] is
      // read below.
      tzCommandError = TzDataManager.CheckInputValues(TZ_CI, TzTable.tbInvoice, 1,
                                        TzFilter.EmptyFilter | TzInvoiceFilter.personRoleFID);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      TzDBManager dbInfo      = new TzDBManager(TZ_CI);
      TzPersonRole personRole = (TzPersonRole)TZ_CI.GetDataTableIn(TzTable.tbInvoice).Rows[0]["personRoleFID"];
      DataTable   dtPersons   = null;
      dbInfo.Table  = TzTable.tbParty;
      dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzPartyFilter.partyID | TzPartyFilter.partyNum |
                      TzPartyFilter.personStateFID | TzPartyFilter.partyName | TzPartyFilter.firstName |
                      TzPartyFilter.street | TzPartyFilter.zip | TzPartyFilter.city;
      // The two role flags are loaded because they drive the role split in the loop below.
      dbInfo.FrnFlt = dbInfo.FrnFlt.Empty | TzPartyFrnFilter.employeeBaseID | TzPartyFrnFilter.isHaveDebtor |
                      TzPartyFrnFilter.isHaveCreditor;
      dbInfo.Criteria.Add(TzPartyFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
      // Creditor requests keep parties flagged isHaveDebtor and Debtor requests keep those flagged
      // isHaveCreditor; Person adds neither criterion, so every party of the client is loaded.
      if (personRole == TzPersonRole.Creditor)
      {
        dbInfo.Criteria.Add(TzPartyFrnFilter.isHaveDebtor, TzSQLOperator.Equal, 1, true);
      }
      else if (personRole == TzPersonRole.Debtor)
      {
        dbInfo.Criteria.Add(TzPartyFrnFilter.isHaveCreditor, TzSQLOperator.Equal, 1, true);
      }
      tzCommandError = dbInfo.dbSelect(out dtPersons);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      // Aggregate columns are appended to the selected party table so it becomes the output
      // itself; CY, PY, PPY and AY are filled from separate GetTurnOver calls below.
      dtPersons.Columns.Add("turnoverCY", typeof(decimal));
      dtPersons.Columns.Add("turnoverPY", typeof(decimal));
      dtPersons.Columns.Add("turnoverPPY", typeof(decimal));
      dtPersons.Columns.Add("turnoverAY", typeof(decimal));
      dtPersons.Columns.Add("invoiceCountCY", typeof(int));
      dtPersons.Columns.Add("invoiceCountPY", typeof(int));
      dtPersons.Columns.Add("invoiceCountPPY", typeof(int));
      dtPersons.Columns.Add("invoiceCountAY", typeof(int));
      dtPersons.Columns.Add("currentBalance", typeof(decimal));
      dtPersons.Columns.Add("averagePaymentDaysAY", typeof(int));
      dtPersons.Columns.Add("averagePaymentDaysCY", typeof(int));
      dtPersons.Columns.Add("closeInvoiceCountCY", typeof(int));
      dtPersons.Columns.Add("closeInvoiceCountAY", typeof(int));
      dtPersons.Columns.Add("personRoleFID", typeof(int));
      // partyIDs feeds the IN criteria of every invoice query, partys maps party ID and role to
      // the row that receives its aggregates, and addData holds cloned rows until the loop ends.
      List<int>                                                             partyIDs = new List<int>();
      Dictionary<int, Dictionary<TzPersonRole, DataRow>>                    partys   =
        new Dictionary<int, Dictionary<TzPersonRole, DataRow>>();
      List<DataRow>                                                         addData  = new List<DataRow>();
      foreach (DataRow dr in dtPersons.Rows)
      {
        partyIDs.Add((int)dr["partyID"]);
        // Zeros rather than DBNull are needed because later code casts these cells with (int) and
        // (decimal) and adds to them; parties without invoices keep 0.
        dr["turnoverCY"]              = 0;
        dr["turnoverPY"]              = 0;
        dr["turnoverPPY"]             = 0;
        dr["turnoverAY"]              = 0;
        dr["invoiceCountCY"]          = 0;
        dr["invoiceCountPY"]          = 0;
        dr["invoiceCountPPY"]         = 0;
        dr["invoiceCountAY"]          = 0;
        dr["currentBalance"]          = 0;
        dr["averagePaymentDaysAY"]    = 0;
        dr["averagePaymentDaysCY"]    = 0;
        dr["closeInvoiceCountCY"]     = 0;
        dr["closeInvoiceCountAY"]     = 0;
        Dictionary<TzPersonRole, DataRow> subPerson   = new Dictionary<TzPersonRole, DataRow>();
        // With Person, each party's flags choose its role rows: debtor flag only gives one
        // Creditor row, creditor flag only gives one Debtor row, both give a Creditor row plus a
        // cloned Debtor row. A party with neither flag gets an empty role map and a null
        // personRoleFID.
        if (personRole == TzPersonRole.Person)
        {
          if (((bool)dr["isHaveDebtor"]) && (!(bool)dr["isHaveCreditor"]))
          {
            dr["personRoleFID"] = (int)TzPersonRole.Creditor;
            subPerson.Add(TzPersonRole.Creditor, dr);
          }
          else if (((bool)dr["isHaveCreditor"]) && (!(bool)dr["isHaveDebtor"]))
          {
            dr["personRoleFID"] = (int)TzPersonRole.Debtor;
            subPerson.Add(TzPersonRole.Debtor, dr);
          }
          else if ((bool)dr["isHaveCreditor"] && (bool)dr["isHaveDebtor"])
          {
            dr["personRoleFID"] = (int)TzPersonRole.Creditor;
            subPerson.Add(TzPersonRole.Creditor, dr);
            // The clone copies every column, including the zeroed aggregates, so both role rows
            // start from the same party data.
            DataRow drDebtor = dtPersons.NewRow();
            foreach (DataColumn dc in dtPersons.Columns)
            {
              drDebtor[dc]= dr[dc];
            }
            drDebtor["personRoleFID"] = (int)TzPersonRole.Debtor;
            subPerson.Add(TzPersonRole.Debtor, drDebtor);
            // Rows cannot be added to dtPersons while its Rows collection is being enumerated, so
            // clones wait in addData.
            addData.Add(drDebtor);
          }
        }
        else
        {
          dr["personRoleFID"] = (int)personRole;
          subPerson.Add(personRole, dr);
        }
        // Dictionary.Add throws if the select returned the same partyID twice.
        partys.Add((int)dr["partyID"], subPerson);
      }
      // Appending after the loop makes the Debtor clones part of the output; they still receive
      // aggregates because partys already references them.
      foreach (DataRow dr in addData)
      {
        dtPersons.Rows.Add(dr);
      }
      DateTime     dateFrom   = DateTime.Now;
      DateTime     dateUntil  = DateTime.Now;
      // GetDates fills the period bounds by ref; dateUntil becomes the cap for every invoice query
      // and dateFrom the start of the current-year bucket.
      tzCommandError = GetDates(TZ_CI, ref dateFrom, ref dateUntil);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      DateTime     limitDate = dateUntil;
      DateTime     currentYearFrom = dateFrom;
      DataTable    dtData    = null;
      dbInfo.Table  = TzTable.tzFiscalYear;
      dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil;
      // Fiscal years starting on or before the period start, newest first: row 0 is the latest
      // such year, row 1 the one before it, row 2 the one before that.
      dbInfo.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LessOrEqual, dateFrom.Date, true);
      dbInfo.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
      dbInfo.Order.Add(TzFiscalYearFilter.dateFrom, SortOrder.Desc);
      tzCommandError = dbInfo.dbSelect(out dtData);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      DataTable dtTurn = null;
      // Current-year bucket: invoices dated from dateFrom through dateUntil.
      tzCommandError = GetTurnOver(dbInfo, partyIDs, personRole, dateFrom, dateUntil, limitDate, out dtTurn);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      foreach (DataRow dr in dtTurn.Rows)
      {
        // GetTurnOver sums totalAmount and counts invoiceID per party and role, so the invoice
        // count arrives in the invoiceID column.
        partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["turnoverCY"]     = dr["totalAmount"];
        partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["invoiceCountCY"] = dr["invoiceID"];
      }
      // The PY and PPY buckets depend on how many fiscal years were found. With three or more
      // rows, PY and PPY are rows 1 and 2. With exactly two, PPY takes everything before row 1's
      // dateFrom. With one, PY takes everything before the period's dateFrom and PPY stays 0.
      if (dtData.Rows.Count > 1)
      {
        dateFrom = (DateTime)dtData.Rows[1]["dateFrom"];
        dateUntil = (DateTime)dtData.Rows[1]["dateUntil"];
        tzCommandError = GetTurnOver(dbInfo, partyIDs, personRole, dateFrom, dateUntil, limitDate, out dtTurn);
        if (tzCommandError != TzCommandError.csNoError)
        {
          return tzCommandError;
        }
        foreach (DataRow dr in dtTurn.Rows)
        {
          partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["turnoverPY"]     = dr["totalAmount"];
          partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["invoiceCountPY"] = dr["invoiceID"];
        }
        if (dtData.Rows.Count > 2)
        {
          dateFrom = (DateTime)dtData.Rows[2]["dateFrom"];
          dateUntil = (DateTime)dtData.Rows[2]["dateUntil"];
          tzCommandError = GetTurnOver(dbInfo, partyIDs, personRole, dateFrom, dateUntil, limitDate, out dtTurn);
          if (tzCommandError != TzCommandError.csNoError)
          {
            return tzCommandError;
          }
          foreach (DataRow dr in dtTurn.Rows)
          {
            partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["turnoverPPY"]     = dr["totalAmount"];
            partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["invoiceCountPPY"] = dr["invoiceID"];
          }
        }
        else
        {
          // dateFrom now holds row 1's start, so passing it as dateUntil with no start selects
          // invoices strictly earlier than that fiscal year.
          tzCommandError = GetTurnOver(dbInfo, partyIDs, personRole, null, dateFrom, limitDate, out dtTurn);
          if (tzCommandError != TzCommandError.csNoError)
          {
            return tzCommandError;
          }
          foreach (DataRow dr in dtTurn.Rows)
          {
            partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["turnoverPPY"]     = dr["totalAmount"];
            partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["invoiceCountPPY"] = dr["invoiceID"];
          }
        }
      }
      else
      {
        // dateFrom is still the period start from GetDates, so this PY bucket covers all invoices
        // before the current period.
        tzCommandError = GetTurnOver(dbInfo, partyIDs, personRole, null, dateFrom, limitDate, out dtTurn);
        if (tzCommandError != TzCommandError.csNoError)
        {
          return tzCommandError;
        }
        foreach (DataRow dr in dtTurn.Rows)
        {
          partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["turnoverPY"]     = dr["totalAmount"];
          partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["invoiceCountPY"] = dr["invoiceID"];
        }
      }
      // All-years bucket: no start or end bound, only the limit-date cap.
      tzCommandError = GetTurnOver(dbInfo, partyIDs, personRole, null, null, limitDate, out dtTurn);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      foreach (DataRow dr in dtTurn.Rows)
      {
        partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["turnoverAY"]     = dr["totalAmount"];
        partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["invoiceCountAY"] = dr["invoiceID"];
      }
      DataTable dtCurrent = null;
      // Reset drops the state GetTurnOver left on the shared manager before the open-balance query
      // is built.
      dbInfo.Reset();
      dbInfo.Table  = TzTable.tbInvoice;
      dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzInvoiceFilter.partyFID | TzInvoiceFilter.personRoleFID;
      dbInfo.FrnFlt = dbInfo.FrnFlt.Empty | TzInvoiceFrnFilter.customBalance;
      // Open-balance query: non-cancelled invoices up to the limit date with a non-zero
      // customBalance, which is also computed with the limit date passed as ParamDate.
      dbInfo.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, limitDate, true);
      dbInfo.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.In, partyIDs, true);
      if (personRole != TzPersonRole.Person)
      {
        dbInfo.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole, true);
      }
      dbInfo.Criteria.Add(TzInvoiceFrnFilter.customBalance, TzSQLOperator.NotEqual, 0, true);
      dbInfo.Criteria.Add(TzInvoiceFilter.isCancelled, TzSQLOperator.Equal, false, true);
      dbInfo.SetParam(TzFieldParam.ParamDate, limitDate);
      tzCommandError = dbInfo.dbSelect(out dtCurrent);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      // Balances are summed per party and role; for example open amounts 100 and -30 give
      // currentBalance 70.
      foreach (DataRow dr in dtCurrent.Rows)
      {
        partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["currentBalance"] =
          (decimal)partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["currentBalance"]+(decimal)dr["customBalance"];
      }
      DataTable dtPayment = null;
      dbInfo.Table  = TzTable.tbInvoice;
      dbInfo.SelFlt = dbInfo.SelFlt.Empty | TzInvoiceFilter.invoiceDate | TzInvoiceFilter.partyFID |
                      TzInvoiceFilter.personRoleFID;
      // The payment query adds a customBalance equal to 0 criterion and reads each invoice's
      // inPaymentDate, with ParamDate and ParamFiscalYear supplied below.
      dbInfo.FrnFlt = dbInfo.FrnFlt.Empty | TzInvoiceFrnFilter.inPaymentDate;
      dbInfo.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, limitDate, true);
      dbInfo.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.In, partyIDs, true);
      if (personRole != TzPersonRole.Person)
      {
        dbInfo.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole, true);
      }
      dbInfo.Criteria.Add(TzInvoiceFrnFilter.customBalance, TzSQLOperator.Equal, 0, true);
      dbInfo.Criteria.Add(TzInvoiceFilter.isCancelled, TzSQLOperator.Equal, false, true);
      dbInfo.SetParam(TzFieldParam.ParamDate, limitDate);
      dbInfo.SetParam(TzFieldParam.ParamFiscalYear, TZ_CI.FiscalYearID);
      tzCommandError = dbInfo.dbSelect(out dtPayment);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      foreach (DataRow dr in dtPayment.Rows)
      {
        // A missing inPaymentDate counts as payment on the invoice date, i.e. 0 days.
        DateTime invoiceDate = (DateTime)dr["invoiceDate"];
        DateTime inPaymentDate = invoiceDate;
        if (!dr.IsNull("inPaymentDate"))
        {
          inPaymentDate = (DateTime)dr["inPaymentDate"];
        }
        // TimeSpan.Days drops partial days and is negative when the payment date lies before the
        // invoice date.
        TimeSpan timeSpan = inPaymentDate.Subtract(invoiceDate);
        // Until the averaging loop below, the averagePaymentDays columns hold day sums, not
        // averages.
        partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["closeInvoiceCountAY"] =
          (int)partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["closeInvoiceCountAY"] + 1;
        partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["averagePaymentDaysAY"]   =
          (int)partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["averagePaymentDaysAY"] +
          timeSpan.Days;
        // Only invoices dated on or after the current period start count towards the CY payment
        // figures.
        if (invoiceDate >= currentYearFrom)
        {
          partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["closeInvoiceCountCY"] =
            (int)partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["closeInvoiceCountCY"] + 1;
          partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["averagePaymentDaysCY"]   =
            (int)partys[(int)dr["partyFID"]][(TzPersonRole)((int)dr["personRoleFID"])]["averagePaymentDaysCY"] +
            timeSpan.Days;
        }
      }
      // Sums become averages by integer division, e.g. 10 and 15 days give 25 / 2 = 12; rows with
      // no closed invoices keep 0, which also avoids dividing by zero.
      foreach (DataRow dr in dtPersons.Rows)
      {
        if ((int)dr["closeInvoiceCountAY"] != 0)
        {
          dr["averagePaymentDaysAY"] = (int)dr["averagePaymentDaysAY"] / (int)dr["closeInvoiceCountAY"];
        }
        if ((int)dr["closeInvoiceCountCY"] != 0)
        {
          dr["averagePaymentDaysCY"] = (int)dr["averagePaymentDaysCY"] / (int)dr["closeInvoiceCountCY"];
        }
      }
      TZ_CI.AddOutTable(dtPersons);
      return TzCommandError.csNoError;
    }
    /// <summary>
    /// Runs one grouped invoice query summing totalAmount and counting invoiceID per party and
    /// role, excluding cancelled invoices and never past dateLimit. The date arguments are object
    /// so null can mean no bound: both set gives dateFrom through dateUntil inclusive, only
    /// dateFrom gives dateFrom through dateLimit, only dateUntil gives everything strictly before
    /// it, neither gives everything up to dateLimit.
    /// </summary>
    public static TzCommandError GetTurnOver(TzDBManager dbm, List<int> intPartyIDs, TzPersonRole personRole, object dateFrom,
                                      object dateUntil, DateTime dateLimit, out DataTable dtTurnover)
    {
      TzCommandError tzCommandError = 0;
      dtTurnover    = null;
      
      // dbm is shared with the caller and reused across calls, so Reset clears whatever the
      // previous query left on it.
      dbm.Reset();
      dbm.Table  = TzTable.tbInvoice;
      dbm.SumFlt = dbm.SumFlt.Empty | TzInvoiceFilter.totalAmount;
      dbm.CountFlt = dbm.CountFlt.Empty | TzInvoiceFilter.invoiceID;
      dbm.SelFlt = dbm.SelFlt.Empty | TzInvoiceFilter.partyFID | TzInvoiceFilter.personRoleFID;
      dbm.GrpFlt = dbm.GrpFlt.Empty | TzInvoiceFilter.partyFID | TzInvoiceFilter.personRoleFID;
      if (personRole != TzPersonRole.Person)
      {
        dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)personRole, true);
      }
      dbm.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.In, intPartyIDs, true);
      dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, dateLimit, true);
      dbm.Criteria.Add(TzInvoiceFilter.isCancelled, TzSQLOperator.Equal, false, true);
      // A dateUntil without dateFrom uses LessThan, so the boundary date itself belongs to the
      // newer bucket that starts there.
      if (dateFrom != null)
      {
        dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.GreaterOrEqual, dateFrom, true);
        if (dateUntil != null)
        {
          dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, dateUntil, true);
        }
      }
      else if (dateUntil != null)
      {
        dbm.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessThan, dateUntil, true);
      }
      tzCommandError = dbm.dbSelect(out dtTurnover);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      return TzCommandError.csNoError;
    }
    /// <summary>
    /// Finds the latest posting for the input invoice and returns it as a single payment
    /// transaction row, or csTransNotFoundPayment if no posting matches.
    /// </summary>
    internal static TzCommandError GetLastPayment(TzNetClient TZ_CI)
    {
      TzCommandError tzCommandError = TzCommandError.csNoError;
      tzCommandError = TzDataManager.CheckInputValues(TZ_CI, TzTable.tbInvoice, 1,
                                        TzFilter.EmptyFilter | TzInvoiceFilter.invoiceID);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      TzDBManager dbInfo    = new TzDBManager(TZ_CI);
      // drSrc.Guid identifies the invoice in the posting lookup.
      TzDataTable dtSrc     = new TzDataTable(TZ_CI.GetDataTableIn(TzTable.tbInvoice));
      TzDataRow   drSrc     = dtSrc.Rows[0];
      DateTime    dateFrom = DateTime.MinValue;
      DateTime    dateUntil = DateTime.MinValue;
      tzCommandError = GetDates(TZ_CI, ref dateFrom, ref dateUntil);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      dbInfo.Table    = TzTable.tzPosting;
      // TopValue 1 with postingDate descending keeps only the newest matching posting dated up to
      // the period end from GetDates.
      dbInfo.TopValue = 1;
      dbInfo.SelFlt   = dbInfo.SelFlt.Empty | TzPostingFilter.objectID;
      dbInfo.FrnFlt   = dbInfo.FrnFlt.Empty | TzPostingFrnFilter.bookingType |
                        TzPostingFrnFilter.paymentType;
      dbInfo.Criteria.Add(TzPostingFilter.guidObjectFID, TzSQLOperator.Equal, drSrc.Guid, true);
      dbInfo.Criteria.Add(TzPostingFrnFilter.guidRuleFID, TzSQLOperator.Equal, 4, true);
      dbInfo.Criteria.Add(TzPostingFrnFilter.postingDate, TzSQLOperator.LessOrEqual, dateUntil, true);
      dbInfo.Order.Add(TzPostingFrnFilter.postingDate, SortOrder.Desc);
      TzDataTable dtPosting;
      tzCommandError = dbInfo.dbSelect(out dtPosting);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      if (dtPosting.Rows.Count == 0)
      {
        return TzCommandError.csTransNotFoundPayment;
      }
      TzDataRow drTrans = new TzDataRow(TzTable.tbTransaction);
      // The transaction row takes the posting's objectID as its ID and is always typed as Payment.
      drTrans[TzTransactionFilter.transactionID].Value         = dtPosting.Rows[0][TzPostingFilter.objectID].GuidValue;
      drTrans[TzTransactionFilter.transactionTypeFID].Value    = TzTransactionType.Payment;
      // bookingType is read as a person role and, with paymentType, picks the editor type: 1 and 3
      // each split Debtor from any other role, 2 ignores the role, and any other value leaves the
      // editor type unset.
      TzPersonRole personRole        = (TzPersonRole)dtPosting.Rows[0][TzPostingFrnFilter.bookingType].IntValue;
      int          paymentType       = dtPosting.Rows[0][TzPostingFrnFilter.paymentType].IntValue;
      if (paymentType == 1)
      {
        if (personRole == TzPersonRole.Debtor)
        {
          drTrans[TzTransactionFrnFilter.transactionTypeEditorFID].Value =
            TzTransactionEditorType.PaymentTransferDebtor;
        }
        else
        {
          drTrans[TzTransactionFrnFilter.transactionTypeEditorFID].Value =
            TzTransactionEditorType.PaymentTransferCreditor;
        }
      }
      if (paymentType == 3)
      {
        if (personRole == TzPersonRole.Debtor)
        {
          drTrans[TzTransactionFrnFilter.transactionTypeEditorFID].Value =
            TzTransactionEditorType.PaymentShiftMachineDebtor;
        }
        else
        {
          drTrans[TzTransactionFrnFilter.transactionTypeEditorFID].Value =
            TzTransactionEditorType.PaymentShiftMachineCreditor;
        }
      }
      if (paymentType == 2)
      {
        drTrans[TzTransactionFrnFilter.transactionTypeEditorFID].Value = TzTransactionEditorType.PaymentCashRegister;
      }
      // tzCommandError is csNoError here, since every earlier error returned immediately.
      TZ_CI.AddOutTable(drTrans.ExportToDataTable());
      return tzCommandError;
    }
    // GetInvoicePayments: in dieses Schema gebracht nach JalraRex/OnInvoice.InvoicePayments.cs verschoben (im Build)
  }
}
