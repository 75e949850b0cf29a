using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using ZALVILIX;

namespace Obbenix.Tests.Iso20022
{
    public class PaymentFileTests
    {
        static readonly XNamespace Ns09 = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.09";

        static Party Debtor()
        {
            var p = new Party { Nm = "Treuhand Meier AG" };
            p.PstlAdr.StrtNm = "Bahnhofstrasse";
            p.PstlAdr.BldgNb = "1";
            p.PstlAdr.PstCd = "8001";
            p.PstlAdr.TwnNm = "Zürich";
            p.PstlAdr.Ctry = "CH";
            return p;
        }

        static CreditorPayment Payment(string id, string creditor, string iban, decimal amount)
        {
            var payment = new CreditorPayment
            {
                PmtInfId = id,
                PmtMtd = PaymentMethodCode.TRF,
                ReqdExctnDt = new DateTime(2026, 12, 15),
                BtchBookg = true,
            };
            payment.DbtrAcct.IBAN = "CH9300762011623852957";
            payment.Bank.BICFI = "UBSWCHZH80A";
            var detail = new CreditorPaymentDetail
            {
                InstrId = id + "-1",
                EndToEndId = id + "-E2E",
                Amount = amount,
                CurrencyCode = "CHF",
                ChrgBr = ChargeBearerTypeCode.SLEV,
            };
            detail.Cdtr.Nm = creditor;
            detail.Cdtr.PstlAdr.TwnNm = "Bern";
            detail.Cdtr.PstlAdr.Ctry = "CH";
            detail.CdtrAcct.IBAN = iban;
            detail.RmtInf.Ustrd.Add("Rechnung " + id);
            payment.CdtTrfTxInf.Add(detail);
            return payment;
        }

        [Fact]
        public void Pain001_09_TwoPaymentsOfOneDebtor()
        {
            var manager = new pain_001_001_09Manager(Debtor());
            manager.AddPayment(Payment("PMT1", "Жук Müller GmbH", "CH5604835012345678009", 100.50m));
            manager.AddPayment(Payment("PMT2", "Šimek & Co", "CH4431999123000889012", 20.25m));

            var doc = XDocument.Parse(manager.Serialize());
            var grpHdr = doc.Descendants(Ns09 + "GrpHdr").Single();
            Assert.Equal("2", grpHdr.Element(Ns09 + "NbOfTxs").Value);
            Assert.Equal(120.75m, decimal.Parse(grpHdr.Element(Ns09 + "CtrlSum").Value, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("Treuhand Meier AG", grpHdr.Element(Ns09 + "InitgPty").Element(Ns09 + "Nm").Value);

            var pmtInf = doc.Descendants(Ns09 + "PmtInf").ToList();
            Assert.Equal(new[] { "PMT1", "PMT2" }, pmtInf.Select(p => p.Element(Ns09 + "PmtInfId").Value));
            Assert.Equal("2026-12-15", pmtInf[0].Element(Ns09 + "ReqdExctnDt").Element(Ns09 + "Dt").Value);
            Assert.Equal("CH9300762011623852957", pmtInf[0].Element(Ns09 + "DbtrAcct").Descendants(Ns09 + "IBAN").Single().Value);

            var tx = doc.Descendants(Ns09 + "CdtTrfTxInf").ToList();
            Assert.Equal(new[] { "CH5604835012345678009", "CH4431999123000889012" },
                tx.Select(t => t.Element(Ns09 + "CdtrAcct").Descendants(Ns09 + "IBAN").Single().Value));
            // SPS-Zeichensatz: Kyrillisch wird umschrieben, Umlaute und Š bleiben
            Assert.Equal(new[] { "ZHuk Müller GmbH", "Šimek & Co" }, tx.Select(t => t.Element(Ns09 + "Cdtr").Element(Ns09 + "Nm").Value));
            var amt = tx[0].Element(Ns09 + "Amt").Element(Ns09 + "InstdAmt");
            Assert.Equal("CHF", amt.Attribute("Ccy").Value);
            Assert.Equal("Rechnung PMT1", tx[0].Descendants(Ns09 + "Ustrd").Single().Value);
        }
    }
}
