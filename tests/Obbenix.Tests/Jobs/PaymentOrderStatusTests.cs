using System;
using IxtaVik;
using Xunit;
using ZALVILIX;

namespace Obbenix.Tests.Jobs
{
	/// <summary>
	/// Statusbericht der Bank (pain.002) zu einem Zahlungsauftrag: 026 TzPaymentOrderHelper findet den Auftrag über die
	/// Nachrichten-ID (Auftragsnummer und -zeit) und bereinigt den Gruppenstatus (FixStates), wie 009 OnPayment.SyncPaymentOrder;
	/// der Status wird als Zustand des Auftrags (TzPaymentOrderState) gespeichert und angezeigt.
	/// </summary>
	public class PaymentOrderStatusTests
	{
		// Gruppe "angenommen", ihre einzige Zahlung aber abgelehnt (falsche Kontonummer)
		const string Pain002 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.002.001.03"">
  <CstmrPmtStsRpt>
    <GrpHdr><MsgId>STATUS-7</MsgId><CreDtTm>2026-03-12T08:00:00</CreDtTm></GrpHdr>
    <OrgnlGrpInfAndSts>
      <OrgnlMsgId>{0}</OrgnlMsgId>
      <OrgnlMsgNmId>pain.001.001.09</OrgnlMsgNmId>
      <GrpSts>ACCP</GrpSts>
    </OrgnlGrpInfAndSts>
    <OrgnlPmtInfAndSts>
      <OrgnlPmtInfId>{1}</OrgnlPmtInfId>
      <PmtInfSts>RJCT</PmtInfSts>
      <StsRsnInf><Rsn><Cd>AC01</Cd></Rsn></StsRsnInf>
    </OrgnlPmtInfAndSts>
  </CstmrPmtStsRpt>
</Document>";

		[Fact]
		public void RejectionOfTheOnlyPaymentRejectsTheOrder()
		{
			var sent = new DateTime(2026, 3, 11, 9, 30, 0);
			string msgId = TzPaymentOrderHelper.GetOrderID(7, sent);
			string pmtId = TzPaymentOrderHelper.GetOrderDetailID(7, sent, 1);
			var report = (pain_002_001Manager)XmlDocumentManager.CreateXmlDocumentManager(string.Format(Pain002, msgId, pmtId));

			TzPaymentOrderHelper.FixStates(report);

			Assert.True(TzPaymentOrderHelper.ExtractOrderNumAndDate(report.GroupInformation.OrgnlMsgId, out int number, out DateTime date));
			Assert.Equal(7, number);
			Assert.Equal(sent, date);
			Assert.Equal(TransactionStatusCode.RJCT, report.GroupInformation.GrpSts);
			// gespeichert wird die Zahl des Status, gelesen als Zustand des Auftrags
			Assert.Equal(TzPaymentOrderState.RJCT, (TzPaymentOrderState)(int)report.GroupInformation.GrpSts);
			Assert.Equal(pmtId, report.PaymentsInformation[0].OrgnlPmtInfId);
			Assert.Equal("Incorrect account number", TzPaymentOrderHelper.GetOrderBankMessageText(report.PaymentsInformation[0].StatusReason));
		}
	}
}
