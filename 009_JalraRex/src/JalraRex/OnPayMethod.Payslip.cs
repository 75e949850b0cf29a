using System;
using System.Data;

using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Zahlungswege für die Einzahlungsscheine der Kreditoren (Dokumentenlisten von OnTransactionFileManager).
	/// Aus OnPayMethod.cs (JalraRex) in dieses Schema gebracht: jene Datei liest Spalten eines anderen Schemas
	/// (Logo/Beispielbild/Text des Einzahlungsscheins, Adressen der Lieferanten und Mitarbeiter) und ist nicht im
	/// Build; hier steht nur die Methode, die der Build braucht.
	/// </summary>
	internal partial class OnPayMethod : SQLTransaction
	{
		internal static TzCommandError GetAllPayMethodsForPayslip(TzNetClient TZ_CI)
		{
			TzCommandError cErr = TzCommandError.OK;
			TzDBManager DB = new TzDBManager(TZ_CI);
			DataTable dtPayMethods = null;

			// Zahlungswege der Kreditoren des Mandanten mit der Teilnehmernummer des Einzahlungsscheins
			// (payslipCode) und dem Namen der Partei
			DB.Table = TzTable.PayMethod;
			DB.SelFlt = DB.SelFlt.Empty |
						TzPayMethodFilter.ID |
						TzPayMethodFilter.PartyFID |
						TzPayMethodFilter.PayslipCode |
						TzPayMethodFilter.Name |
						TzPayMethodFilter.PersonRoleFID;
			DB.FrnFlt = DB.FrnFlt.Empty |
						TzPayMethodFrnFilter.partyName;
			DB.Criteria.Add(TzPayMethodFilter.PersonRoleFID, TzSQLOperator.EQ, (int)TzPersonRole.Creditor, true);
			DB.Criteria.Add(TzPayMethodFrnFilter.clientFID, TzSQLOperator.EQ, TZ_CI.ClientID, true);

			if ((cErr = DB.dbSelect(out dtPayMethods)) != TzCommandError.OK) { return cErr; }

			// Die Parteien für die Rechnung (OnPartyCommon.GetPartiesForInvoice) gibt es in keiner Datei; der Client
			// liest die Kreditoren über seine Parteienliste.
			TZ_CI.AddOutTable(dtPayMethods, null, true);

			return TzCommandError.OK;
		}
	}
}
