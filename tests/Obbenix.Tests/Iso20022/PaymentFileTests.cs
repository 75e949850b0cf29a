using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using Obbenix.Core.ISO20022.TextConvertion;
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

        [Fact]
        public void Pain001_09_ReadBackPicksManagerAndDocument()
        {
            var manager = new pain_001_001_09Manager(Debtor());
            manager.AddPayment(Payment("PMT1", "Kunde AG", "CH5604835012345678009", 10m));

            var back = XmlDocumentManager.CreateXmlDocumentManager(manager.Serialize());

            var read = Assert.IsType<pain_001_001_09Manager>(back);
            Assert.Equal(manager.MessageID, read.MessageID);
            Assert.Equal(manager.Serialize(), read.Serialize());
        }

        [Fact]
        public void Pain001_09_UnstructuredLinesJoinedAndCut()
        {
            var payment = Payment("PMT1", "Kunde AG", "CH5604835012345678009", 10m);
            payment.CdtTrfTxInf[0].RmtInf.Ustrd.Add(new string('x', 150));
            var manager = new pain_001_001_09Manager(Debtor());
            manager.AddPayment(payment);

            var ustrd = XDocument.Parse(manager.Serialize()).Descendants(Ns09 + "Ustrd").Single().Value;
            Assert.Equal(140, ustrd.Length);
            Assert.StartsWith("Rechnung PMT1 xxx", ustrd);
            Assert.EndsWith("...", ustrd);
        }

        [Fact]
        public void Pain008_ch03_UnstructuredLinesJoined()
        {
            var payment = new DebtorPayment { PmtInfId = "DD1", ReqdColltnDt = new DateTime(2026, 12, 20), SenderId = "CH12ZZZ400000000001" };
            payment.CdtrAcct.IBAN = "CH9300762011623852957";
            var detail = new DebtorPaymentDetail { InstrId = "I1", EndToEndId = "E1", Amount = 25m, CurrencyCode = "CHF" };
            detail.Dbtr.Nm = "Kunde 1";
            detail.DbtrAcct.IBAN = "CH5604835012345678009";
            detail.RmtInf.Ustrd.Add("Rechnung 1");
            detail.RmtInf.Ustrd.Add("Mai");
            payment.DrctDbtTxInf.Add(detail);
            var manager = new pain_008_001_02_ch_03Manager(Debtor());
            manager.AddPayment(payment);

            Assert.Equal("Rechnung 1 Mai", XDocument.Parse(manager.Serialize()).Descendants().Single(e => e.Name.LocalName == "Ustrd").Value);
        }

        [Theory]
        [InlineData("PMT-ABCDEFGHIJKLMNOPQRSTUVWXYZ-123456", "longer than 35 characters")]
        [InlineData("PMT_1", "invalid character(s): '_'")]
        public void Pain001_BadPaymentId_IsRefused(string id, string message)
        {
            var manager = new pain_001_001_09Manager(Debtor());
            var payment = Payment("PMT1", "Kunde AG", "CH5604835012345678009", 10m);
            payment.PmtInfId = id;

            var error = Assert.Throws<ArgumentException>(() => manager.AddPayment(payment));
            Assert.Contains(message, error.Message);
        }

        [Theory]
        [InlineData("Müller €", "Müller €", "Muller E")]
        [InlineData("Жук\tAG", "ZHuk AG", "ZHuk AG")]
        [InlineData("a→b", "a.b", "a.b")]
        public void TextConverter_SpsKeepsLatinSepaFolds(string input, string sps, string sepa)
        {
            Assert.Equal(sps, TextConverter.SpsConverter.Convert(input));
            Assert.Equal(sepa, TextConverter.SepaConverter.Convert(input));
        }

        [Fact]
        public void Pain008_08_DirectDebitWithMandate()
        {
            var creditor = Debtor();
            var payment = new DebtorPayment { PmtInfId = "DD1", ReqdColltnDt = new DateTime(2026, 12, 20), SenderId = "CH12ZZZ400000000001" };
            payment.CdtrAcct.IBAN = "CH9300762011623852957";
            payment.CdtrAgt.BICFI = "UBSWCHZH80A";
            foreach (var n in new[] { 1, 2 })
            {
                var detail = new DebtorPaymentDetail { InstrId = "I" + n, EndToEndId = "E" + n, Amount = 25m * n, CurrencyCode = "EUR", MndtId = "M" + n, DtOfSgntr = new DateTime(2025, 1, n) };
                detail.Dbtr.Nm = "Kunde " + n;
                detail.DbtrAcct.IBAN = "DE8937040044053201300" + n;
                detail.DbtrAgt.BICFI = "COBADEFFXXX";
                payment.DrctDbtTxInf.Add(detail);
            }
            var manager = new pain_008_001_08Manager(creditor);
            manager.AddPayment(payment);

            XNamespace ns = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.08";
            var doc = XDocument.Parse(manager.Serialize());
            var pmtInf = doc.Descendants(ns + "PmtInf").Single();
            Assert.Equal("2", doc.Descendants(ns + "GrpHdr").Single().Element(ns + "NbOfTxs").Value);
            Assert.Equal("2", pmtInf.Element(ns + "NbOfTxs").Value);
            Assert.Equal("75", pmtInf.Element(ns + "CtrlSum").Value);
            Assert.Equal("CH12ZZZ400000000001", pmtInf.Element(ns + "CdtrSchmeId").Descendants(ns + "Id").Last().Value);
            Assert.Equal("OOFF", pmtInf.Descendants(ns + "SeqTp").Single().Value);
            Assert.Equal(new[] { "M1", "M2" }, pmtInf.Descendants(ns + "MndtId").Select(e => e.Value));
            Assert.Equal("DE89370400440532013002", pmtInf.Descendants(ns + "DrctDbtTxInf").Last().Element(ns + "DbtrAcct").Descendants(ns + "IBAN").Single().Value);
        }
    }
}
