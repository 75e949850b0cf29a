using System;
using BizBus.BASection.Finance;
using BizBus.BASection.Invoice;
using System.Collections.Generic;
using IxtaVik;
using IxtaVik.Finance;
using IxtaVik.Invoice;
using Newtonsoft.Json.Linq;
using BizBus.BASection.Application;
using JalraRex.code.BLL;
using JalraRex.code.BLL.Models.Request.Invoice;
using System.Data;
using System.Linq;
using JalraRex.code.BLL.Models.Response.Invoice;

namespace JalraRex
{
    internal partial class OnInvoice : SQLTransaction
    {
		internal static TzCommandError bllFindFreeInvoice(TzNetClient TZ_CI)
		{
			TzCommandError err;
			TzDBManager dbm = new TzDBManager(TZ_CI);

			err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, 1, TzFilter.EmptyFilter |
				TzInvoiceFilter.BillingCycleID | TzInvoiceFilter.PersonRoleID);

			if (err != TzCommandError.NoError) return err;

			var dtLazy = TZ_CI.GetDataTableIn(TzTable.Invoice);
			TzDataRow dr = new TzDataRow(dtLazy.Rows[0]);
			TzPersonRole personRole = (TzPersonRole)dr[TzInvoiceFilter.PersonRoleID].IntValue;

			var withPaymentPostings = CheckOnOptionalInputValues(TZ_CI.ds_in, "Invoice", 1, "withPaymentPostings", "System.Boolean") == TzCommandError.NoError;
			var partyFID = TZ_CI.ds_in.Tables["Invoice"].Columns.Contains("partyFID") ? (int)TZ_CI.ds_in.Tables["Invoice"].Rows[0]["partyFID"] : -1;
            
            var accessArea = TZ_CI.Access(TzAccessArea.INVOICE, TzAccessMethod.READ);
            var accessAreaBookingNewModel = TZ_CI.Access(TzAccessArea.BOOKING_NEW_MODEL, TzAccessMethod.READ);

            switch (personRole)
            {
                case TzPersonRole.PAYER:
                    if (!accessAreaBookingNewModel)
                        return TzCommandError.NoRecordForAccess;
                    break;
                case TzPersonRole.CUSTOMER:
                    if (!accessArea)
                        return TzCommandError.NoRecordForAccess;
                    break;
                case TzPersonRole.ALL:
                    if (!accessAreaBookingNewModel && !accessArea)
                        return TzCommandError.NoRecordForAccess;
                    break;
            }           

            dbm.Table = TzTable.Invoice;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | invoiceFrnFilter;
			dbm.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			dbm.Criteria.Add(TzInvoiceFilter.BillingCycleID, TzSQLOperator.Equal, dr[TzInvoiceFilter.BillingCycleID].StringTrimValue, true);
			dbm.Criteria.Add(TzInvoiceFilter.PersonRoleID, TzSQLOperator.Equal, (int)personRole, true);
			dbm.Criteria.Add(TzInvoiceFilter.IsPosted, TzSQLOperator.Equal, false, true);
			if (partyFID != -1)
				dbm.Criteria.Add(TzInvoiceFilter.PersonID, TzSQLOperator.Equal, partyFID, true); //only if a partyFID is set

			dbm.SetParam(TzFieldParam.FiscalYearID, TZ_CI.FiscalYearID);
			err = dbm.dbSelect(out dtLazy);

			if (err != TzCommandError.NoError) return err;

			if (dtLazy.Rows.Count == 0)
			{
				return TzCommandError.NoInvoiceFound;
			}

			if (!(TZ_CI.ds_in.Tables["Invoice"].Columns.Contains("allowMultiple") && (bool)TZ_CI.ds_in.Tables["Invoice"].Rows[0]["allowMultiple"]) && dtLazy.Rows.Count > 1)
			{
				return TzCommandError.MultipleInvoicesFound;
			}

			HashSet<Guid> invoiceIDs = new HashSet<Guid>();
			IList<TzDataRow> transPar = new List<TzDataRow>();
			foreach (var row in dtLazy.Rows.Cast<DataRow>())
			{
				TzDataRow transRow = new TzDataRow(TzTable.Transaction);
				var invoiceID = (Guid)row["invoiceID"];
				invoiceIDs.Add(invoiceID);
				transRow.Guid = invoiceID;
				transRow[TzTransactionFilter.PsFilt].Value = 3;
				transPar.Add(transRow);
			}

			err = OnAT.GetTransactionData(TZ_CI, transPar, out DataTable dtTrans, out DataTable dtTrcm);

			if (err != TzCommandError.NoError) return err;

			TZ_CI.AddOutTable(dtLazy);

			if (dtTrans != null)
			{
				TZ_CI.AddOutTable(dtTrans);
				TZ_CI.AddOutTable(dtTrcm);
			}

			if (withPaymentPostings)
			{
				err = GetInvoicePaymentPostings(TZ_CI, invoiceIDs.ToArray(), out DataTable dtPayPos);
				if (err != TzCommandError.NoError) return err;
				TZ_CI.AddOutTable(dtPayPos);
			}

			return err;
		}

        internal static TzCommandError bllGetInvoice(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.NoError;
			TzDBManager dbm = new TzDBManager(TZ_CI);
			var ds_in = TZ_CI.ds_in;
			var ds_out = TZ_CI.ds_out;
			err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transaction, 1, TzFilter.EmptyFilter | TzTransactionFilter.TransactionID);

			if (err != TzCommandError.NoError) return err;

			err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, 1, TzFilter.EmptyFilter);

			if (err != TzCommandError.NoError) return err;

			TzDataRow dr1 = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.Transaction).Rows[0]);
			Guid transactionID = dr1.Guid;
			bool withMergedTransactions = dr1[TzTransactionFrnFilter.WithMergedTransactions].BooleanValue;

			var withPaymentPostings = CheckOnOptionalInputValues(TZ_CI.ds_in, "Invoice", 1, "withPaymentPostings", "System.Boolean") == TzCommandError.NoError;

			TzDataRow drIn = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.Invoice).Rows[0]);

			TzDataRow drInv;

			if (transactionID != Guid.Empty)
			{
				TzPersonRole personRole = (TzPersonRole)drIn[TzInvoiceFilter.PersonRoleID].IntValue;
				dbm.Table = TzTable.Invoice;
				dbm.SelFlt = dbm.SelFlt.All;

				if (personRole == TzPersonRole.CUSTOMER || personRole == TzPersonRole.PAYER)
				{
					dbm.Criteria.Add(TzInvoiceFilter.PersonRoleID, TzSQLOperator.Equal, (int)personRole, true);
				}

				dbm.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.Equal, transactionID, true);
				dbm.Criteria.Add(TzInvoiceFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
				TzDataTable dtOut = null;
				err = dbm.dbSelect(out dtOut);
				if (err != TzCommandError.NoError) return err;
				if (dtOut.Rows.Count != 1)
				{
					return TzCommandError.NoInvoiceFound;
				}
				drInv = new TzDataRow(dtOut.Rows[0]);
			}
			else
			{
				drInv = drIn;
			}

			drInv[TzInvoiceFrnFilter.AddBillingAddress].Value = drIn[TzInvoiceFrnFilter.AddBillingAddress].Value;
			drInv[TzInvoiceFilter.InvoiceTag].Value = drIn[TzInvoiceFilter.InvoiceTag].Value;

			err = GetInvoice(TZ_CI, drInv, withMergedTransactions, withPaymentPostings);

			if (err != TzCommandError.NoError) return err;

			return OnAT.AnalizeDefNumRange(TZ_CI);
        }
	}
}
