using System;
using System.IO;
using ZALVILIX;

namespace Obbenix.Tests.Ebics
{
    internal static class EbicsTestData
    {
        /// <summary>Kontoauszug camt.053.001.04 (erstellt 2026-12-01) mit zwei Buchungen.</summary>
        public static string Camt053File => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../Ebics/camt053.xml");

        /// <summary>Ein pain.001.001.09 mit einer Zahlung, von 006 erzeugt.</summary>
        public static string Pain001()
        {
            var debtor = new Party { Nm = "Treuhand Meier AG" };
            debtor.PstlAdr.TwnNm = "Zürich";
            debtor.PstlAdr.Ctry = "CH";
            var payment = new CreditorPayment { PmtInfId = "PMT1", PmtMtd = PaymentMethodCode.TRF, ReqdExctnDt = new DateTime(2026, 12, 15), BtchBookg = true };
            payment.DbtrAcct.IBAN = "CH9300762011623852957";
            payment.Bank.BICFI = "UBSWCHZH80A";
            var detail = new CreditorPaymentDetail { InstrId = "PMT1-1", EndToEndId = "PMT1-E2E", Amount = 100.50m, CurrencyCode = "CHF", ChrgBr = ChargeBearerTypeCode.SLEV };
            detail.Cdtr.Nm = "Müller GmbH";
            detail.Cdtr.PstlAdr.TwnNm = "Bern";
            detail.Cdtr.PstlAdr.Ctry = "CH";
            detail.CdtrAcct.IBAN = "CH5604835012345678009";
            payment.CdtTrfTxInf.Add(detail);
            var manager = new pain_001_001_09Manager(debtor);
            manager.AddPayment(payment);
            return manager.Serialize();
        }
    }
}
