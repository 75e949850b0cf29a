using System;
using System.Collections;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
  /// <summary>
  /// Die Zahlungen zu Rechnungen des Absenders (CMD_PAYMENTS_GET mit der Tabelle "Invoice", BizBus
  /// InvoicePaymentsQueryMsgHandler): die Debitorenrechnungen mit diesen Nummern (freeInvoiceNum) mit Saldo und Mahnstufe
  /// ("Invoice") und ihre Zahlungsbuchungen ("Posting"). GetInvoicePayments aus JalraRex/Customer/OnInvoice.CourseOfBusiness.cs
  /// (Schema einer anderen Fassung) in dieses Schema gebracht; die Rolle im Kriterium unterliegt der Lizenz der Debitoren.
  /// </summary>
  internal partial class OnInvoice
  {
    internal static TzCommandError GetInvoicePayments(TzNetClient TZ_CI)
    {
      TzCommandError tzCommandError = TzCommandError.csNoError;
      tzCommandError = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, -1,
                                        TzFilter.EmptyFilter | TzInvoiceFilter.freeInvoiceNum);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      // das Recht, Debitorenrechnungen zu lesen (ein allgemeines Recht gibt es in diesem Schema nicht)
      if (!TZ_CI.Access(TzAccessArea.areaDebtorScan, TzAccessMethod.methodRead))
      {
        return TzCommandError.errPermissionDenied;
      }
      ArrayList   alIn      = TableColumnToArray(TZ_CI.ds_in.Tables["Invoice"], "freeInvoiceNum");
      TzDBManager dbInfo    = new TzDBManager(TZ_CI);
      dbInfo.Table  = TzTable.Invoice;
      dbInfo.SelFlt = dbInfo.SelFlt.All;
      dbInfo.FrnFlt = dbInfo.FrnFlt.Empty | TzInvoiceFrnFilter.balance | TzInvoiceFrnFilter.currentReminder;
      dbInfo.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
      dbInfo.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false, true);
      dbInfo.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, 2, true);
      dbInfo.Criteria.Add(TzInvoiceFilter.freeInvoiceNum, TzSQLOperator.In, alIn, true);
      dbInfo.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
      TzDataTable dtInvoice;
      tzCommandError = dbInfo.dbSelectSplit(out dtInvoice, alIn, false);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      // die Zahlungsbuchungen der Rechnungen (mit Konto und Belegdatum), wie CMD_INVOICE_GET sie liest
      Guid[] guidInvoice = dtInvoice.Rows.Select(dr => dr.Guid).ToArray();
      DataTable dtPosting;
      tzCommandError = GetInvoicePaymentPostings(TZ_CI, guidInvoice, out dtPosting);
      if (tzCommandError != TzCommandError.csNoError)
      {
        return tzCommandError;
      }
      dtPosting.TableName = "Posting";
      TZ_CI.AddOutTable(dtInvoice);
      TZ_CI.AddOutTable(dtPosting);
      return tzCommandError;
    }
  }
}
