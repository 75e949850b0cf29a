using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Zahlungswege einer Partei (CMD_PAYMETHODS_GET, 015 TzClient.GetPayMethods für die Rechnungsmaske).
	/// Aus bllGetPayMethods/GetPayMethods von OnPayMethod.cs (JalraRex) in dieses Schema gebracht: die Spalte der Rolle
	/// heisst hier personRole, den Vorgabe-Zahlungsweg (isDefault) rechnet die Abfrage aus Debtor/Creditor.payMethodFID.
	/// </summary>
	internal partial class OnPayMethod
	{
		/// <summary>
		/// Eingabe: Tabelle PayMethod [1] mit partyFID, personRoleFID (TzPersonRole), withAddons.
		/// Ausgabe: Tabelle PayMethod mit den Zahlungswegen der Partei in dieser Rolle im Mandanten, mit den Daten des
		/// Kontos (Code, Name, Währung) und isDefault. Die Zusätze (withAddons: Banken, Bankkonten, Kontenliste,
		/// Zahlungsarten, Vorgaben des Mandanten) braucht kein Aufrufer; withAddons = true wird mit ValueIncorrect abgelehnt.
		/// </summary>
		internal static TzCommandError bllGetPayMethods(TzNetClient TZ_CI)
		{
			TzCommandError cErr = CheckInputValues(TZ_CI.ds_in, "PayMethod", 1,
													new TzParameter("partyFID", typeof(int)),
													new TzParameter("personRoleFID", typeof(int)),
													new TzParameter("withAddons", typeof(bool)));
			if (cErr != TzCommandError.OK) { return cErr; }

			DataRow dr = TZ_CI.ds_in.Tables["PayMethod"].Rows[0];
			if ((bool)dr["withAddons"])
				return TzCommandError.ValueIncorrect;
			return GetPayMethods(TZ_CI, (int)dr["partyFID"], (TzPersonRole)(int)dr["personRoleFID"]);
		}

		internal static TzCommandError GetPayMethods(TzNetClient TZ_CI, int partyFID, TzPersonRole personRole)
		{
			TzDBManager DB = new TzDBManager(TZ_CI);
			DataTable dtPayMethods = null;
			DB.Table = TzTable.PayMethod;
			DB.SelFlt = DB.SelFlt.All;
			DB.FrnFlt = DB.FrnFlt.Empty |
						TzPayMethodFrnFilter.accountCode | TzPayMethodFrnFilter.accountName |
						TzPayMethodFrnFilter.currencyFID | TzPayMethodFrnFilter.currencyCode |
						TzPayMethodFrnFilter.currencyRate | TzPayMethodFrnFilter.currencyUnit |
						TzPayMethodFrnFilter.bankName | TzPayMethodFrnFilter.isDefault;

			DB.Criteria.Add(TzPayMethodFilter.PartyFID, TzSQLOperator.EQ, partyFID, true);
			DB.Criteria.Add(TzPayMethodFrnFilter.ClientFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);
			DB.Criteria.Add(TzPayMethodFilter.PersonRoleFID, TzSQLOperator.EQ, (int)personRole, true);
			DB.Order.Add(TzPayMethodFilter.ID);

			TzCommandError cErr = DB.dbSelect(out dtPayMethods);
			if (cErr != TzCommandError.OK) { return cErr; }

			dtPayMethods.TableName = "PayMethod";
			TZ_CI.AddOutTable(dtPayMethods, null, true);
			return TzCommandError.OK;
		}
	}
}
