using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kreditorenrechnungen freigeben und die Freigabe aufheben (CMD_INVOICE_RELEASE, 015 TzPayablesInvoiceDVManager,
    /// Kontextmenü "Freigeben"/"Freigabe aufheben"): bllReleaseInvoices aus Services/ObbenixCore/JalraRex/Invoice.cs, in
    /// dieses Schema gebracht. Die Freigabe ist hier isAuthorized (IstFreigegeben) mit dem freigebenden Benutzer in
    /// authorizerFID; ein Freigabedatum hat die Tabelle Invoice nicht.
    /// </summary>
    internal partial class OnInvoice
    {
        internal static TzCommandError bllReleaseInvoices(TzNetClient TZ_CI)
        {
            TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.Invoice, -1, TzFilter.EmptyFilter | TzInvoiceFilter.InvoiceID);
            if (error != TzCommandError.NoErr)
                return error;

            error = TzDataManager.CheckInputValues(TZ_CI, TzTable.Settings, 1, TzFilter.EmptyFilter | TzSettingsFilter.Release);
            if (error != TzCommandError.NoErr)
                return error;

            bool release = (bool)TZ_CI.ds_in.Tables["Settings"].Rows[0]["release"];
            List<Guid> invoiceIDs = TZ_CI.ds_in.Tables["Invoice"].AsEnumerable().Select(dr => (Guid)dr["invoiceID"]).ToList();

            TzDBManager tempDBMan = new TzDBManager(TZ_CI, false, null);
            tempDBMan.Table = TzTable.Invoice;
            tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzInvoiceFilter.InvoiceID | TzInvoiceFilter.PersonRoleFID;
            tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.In, invoiceIDs);

            DataTable select1;
            error = tempDBMan.dbSelect(out select1);

            if (error != TzCommandError.NoErr)
                return error;

            if (invoiceIDs.Count != select1.Rows.Count)
                return TzCommandError.InvoiceNotFound;

            if (select1.AsEnumerable().Any(dr => (int)dr["personRoleFID"] != 3))
                return TzCommandError.InvoiceNotFound;

            tempDBMan.Table = TzTable.Invoice;
            tempDBMan.DataRow[TzInvoiceFilter.IsAuthorized].Value = release;
            tempDBMan.DataRow[TzInvoiceFilter.AuthorizerFID].Value = release ? TZ_CI.UserID : -1;
            tempDBMan.SelFlt = tempDBMan.SelFlt.Empty | TzInvoiceFilter.InvoiceFlag_HasDocument | TzInvoiceFilter.InvoiceNum | TzInvoiceFilter.InvoiceID;
            tempDBMan.UpdFlt = tempDBMan.UpdFlt.Empty | TzInvoiceFilter.IsAuthorized | TzInvoiceFilter.AuthorizerFID;
            tempDBMan.Criteria.Add(TzInvoiceFilter.InvoiceID, TzSQLOperator.In, invoiceIDs);

            TzDataTable queryResult;
            error = tempDBMan.dbUpdate(out queryResult);
            if (error != TzCommandError.NoErr)
                return error;

            if (queryResult.Rows.Count != invoiceIDs.Count)
                return TzCommandError.InvoiceNotFound;


            int clientID;
            if (OnTransactionFileManager.CheckDMS(TZ_CI, out clientID, null) == TzCommandError.NoErr)
            {
                foreach (TzDataRow item in queryResult.Rows)
                {
                    if (item[TzInvoiceFilter.InvoiceFlag_HasDocument].BooleanValue)
                    {
                        error = OnTransactionFileManager.UpdateInvoiceDocument(TZ_CI, item.Guid, item[TzInvoiceFilter.InvoiceNum].IntValue);
                        if (error != TzCommandError.NoErr)
                            return error;
                    }
                }
            }
            return error;
        }
    }
}
