using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Basis der Berichte auf die Zahlungsläufe der Kreditoren (Zahlungsauftrag an die Bank, Avis an die Lieferanten;
	/// Eigenschaften 015 TzReportPaymentRunPropertiesControl: ein Lauf paymentFID oder alle der Ansicht, nur unbestätigte,
	/// Zusammenfassen nach rotem ES, Fremdwährung, IBAN, Position des Adressfelds). In keinem Teil erhalten, nach ihren
	/// Aufrufern TzOrderForRemittanceReport und TzAdivceSettlementReport über TzPaymentBaseReport geschrieben.
	/// </summary>
	internal abstract class TzOrderReportBase : TzPaymentBaseReport
	{
		protected override TzPersonRole PersonRole { get { return TzPersonRole.CreditorPerson; } }
		protected override TzPaymentTransactionType PaymentType { get { return TzPaymentTransactionType.PaymentRun; } }
		protected override TzDataViewEnum DataViewType { get { return TzDataViewEnum.PayablesPaymentRun; } }
		protected override bool AlwaysWithDetails { get { return true; } }

		/// <summary>
		/// Parteien (Lieferanten) und Zahlungswege der Positionen, zu denen der Auftrag und das Avis die Angaben zeigen
		/// </summary>
		protected TzCommandError GetPartiesAndPayMethods(TzDBManager dbm, DataTable details, out DataTable parties, out DataTable payMethods)
		{
			payMethods = null;
			dbm.Table = TzTable.Party;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzPartyFilter.partyID, TzSQLOperator.IN, SQLTransaction.TableColumnToArray(details, "partyFID"), true);
			TzCommandError er = dbm.dbSelect(out parties);
			if (er != TzCommandError.OK)
				return er;

			dbm.Table = TzTable.PayMethod;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPayMethodFrnFilter.bankName | TzPayMethodFrnFilter.bankSwift | TzPayMethodFrnFilter.bankCode;
			dbm.Criteria.Add(TzPayMethodFilter.payMethodID, TzSQLOperator.IN, SQLTransaction.TableColumnToArray(details, "payMethodFID"), true);
			return dbm.dbSelect(out payMethods);
		}
	}
}
