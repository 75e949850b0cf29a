using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Register "Details" des Debitors und des Kreditors im Parteifenster (015 TzFormParty.GetStatistics/GetInvoices): die
	/// Tabelle "Party" mit partyID, personRoleFID (Debitor oder Kreditor) und isOpen hinein. QuerySBUser gibt die Kennzahlen
	/// der Partei in der Rolle wie der Geschäftsverlauf (GetCourseOfBusiness, eine Zeile "PartyTurnover") und ihre Rechnungen
	/// ("Invoice") zurück; CMD_PARTY_GET_INVOICES (QuerySBInvoice, ohne invoiceID) nur die Rechnungen, mit isOpen nur die
	/// offenen. Ein älterer Handler ist nirgends erhalten; geschrieben nach den Feldern, die das Fenster liest. Das Lesen der
	/// Rechnungen je Rolle unterliegt der Lizenz (TzDBManager): unter der Demo-Lizenz bleiben Umsatz und Liste leer.
	/// </summary>
	internal partial class OnInvoice
	{
		internal static TzCommandError GetPartyStatistics(TzNetClient TZ_CI)
		{
			TzCommandError error = CheckOnInputValues(TZ_CI.ds_in, "Party", 1, "partyID", "System.Int32", "personRoleFID", "System.Int32", "isOpen", "System.Boolean");
			if (error != TzCommandError.NoError)
				return error;
			DataRow party = TZ_CI.ds_in.Tables["Party"].Rows[0];
			error = GetCourseOfBusiness(TZ_CI, (TzPersonRole)(int)party["personRoleFID"], (int)party["partyID"]);
			if (error != TzCommandError.OK)
				return error;
			TZ_CI.ds_out.Tables["Party"].TableName = "PartyTurnover";
			return GetPartyInvoices(TZ_CI);
		}

		internal static TzCommandError GetPartyInvoices(TzNetClient TZ_CI)
		{
			TzCommandError error = CheckOnInputValues(TZ_CI.ds_in, "Party", 1, "partyID", "System.Int32", "personRoleFID", "System.Int32", "isOpen", "System.Boolean");
			if (error != TzCommandError.NoError)
				return error;
			DataRow party = TZ_CI.ds_in.Tables["Party"].Rows[0];

			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Invoice);
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.balance | TzInvoiceFrnFilter.balanceFC
				| TzInvoiceFrnFilter.currencyFID | TzInvoiceFrnFilter.currencyCode;
			dbm.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.Equal, (int)party["partyID"]);
			dbm.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)party["personRoleFID"]);
			dbm.Criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
			if ((bool)party["isOpen"])
				dbm.Criteria.Add(TzInvoiceFrnFilter.isOpen, TzSQLOperator.Equal, 1);
			dbm.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
			dbm.Order.Add(TzInvoiceFilter.invoiceDate);
			dbm.Order.Add(TzInvoiceFilter.invoiceNum);

			DataTable invoices;
			error = dbm.dbSelect(out invoices);
			if (error != TzCommandError.OK)
				return error;
			TZ_CI.AddOutTable(invoices);
			return TzCommandError.OK;
		}
	}
}
