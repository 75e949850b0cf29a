using System;
using System.Linq;
using Xunit;
using ZALVILIX;

namespace Obbenix.Tests.Iso20022
{
    public class StatusReportTests
    {
        const string Pain002 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.002.001.03"">
  <CstmrPmtStsRpt>
    <GrpHdr><MsgId>STATUS-1</MsgId><CreDtTm>2026-12-11T08:00:00</CreDtTm></GrpHdr>
    <OrgnlGrpInfAndSts>
      <OrgnlMsgId>OBBENIX-10122026-10-22</OrgnlMsgId>
      <OrgnlMsgNmId>pain.001.001.03</OrgnlMsgNmId>
      <GrpSts>PART</GrpSts>
    </OrgnlGrpInfAndSts>
    <OrgnlPmtInfAndSts>
      <OrgnlPmtInfId>PMT1</OrgnlPmtInfId>
      <PmtInfSts>ACCP</PmtInfSts>
    </OrgnlPmtInfAndSts>
    <OrgnlPmtInfAndSts>
      <OrgnlPmtInfId>PMT2</OrgnlPmtInfId>
      <PmtInfSts>RJCT</PmtInfSts>
      <TxInfAndSts>
        <OrgnlEndToEndId>PMT2-E2E</OrgnlEndToEndId>
        <TxSts>RJCT</TxSts>
        <StsRsnInf><Rsn><Cd>AC01</Cd></Rsn></StsRsnInf>
      </TxInfAndSts>
    </OrgnlPmtInfAndSts>
  </CstmrPmtStsRpt>
</Document>";

        [Fact]
        public void Pain002_OneRejectedPayment()
        {
            var manager = XmlDocumentManager.CreateXmlDocumentManager(Pain002) as pain_002_001Manager;

            Assert.IsType<pain_002_001_03Manager>(manager);
            Assert.Equal("OBBENIX-10122026-10-22", manager.GroupInformation.OrgnlMsgId);
            Assert.Equal(TransactionStatusCode.PART, manager.GroupInformation.GrpSts);
            Assert.Equal(new DateTime(2026, 12, 11, 8, 0, 0), manager.GroupInformation.CreDtTm);
            Assert.Equal(new[] { "ACCP", "RJCT" }, manager.PaymentsInformation.Select(p => p.PmtInfSts.ToString()));
            var rejected = manager.PaymentsInformation[1].TxInfAndSts.Single();
            Assert.Equal("PMT2-E2E", rejected.OrgnlEndToEndId);
            Assert.Equal(TransactionStatusCode.RJCT, rejected.TxSts);
            Assert.Equal("AC01", rejected.StatusReason);
        }

        static pain_002_001Manager Report(string msgId, string created, string pmtId, string status)
        {
            return (pain_002_001Manager)XmlDocumentManager.CreateXmlDocumentManager(Pain002
                .Replace("OBBENIX-10122026-10-22", msgId)
                .Replace("2026-12-11T08:00:00", created)
                .Replace("<OrgnlPmtInfId>PMT2</OrgnlPmtInfId>\r\n      <PmtInfSts>RJCT</PmtInfSts>".Replace("\r\n", Environment.NewLine), "<OrgnlPmtInfId>" + pmtId + "</OrgnlPmtInfId><PmtInfSts>" + status + "</PmtInfSts>"));
        }

        [Fact]
        public void Merge_LaterReportReplacesPayment()
        {
            var first = Report("MSG-1", "2026-12-11T08:00:00", "PMT2", "PDNG");
            var later = Report("MSG-1", "2026-12-12T08:00:00", "PMT2", "ACSC");

            first.Merge(later);

            Assert.Equal(new DateTime(2026, 12, 12, 8, 0, 0), first.GroupInformation.CreDtTm);
            Assert.Equal(2, first.PaymentsInformation.Count);
            Assert.Equal(TransactionStatusCode.ACSC, first.PaymentsInformation.Single(p => p.OrgnlPmtInfId == "PMT2").PmtInfSts);
        }

        [Fact]
        public void Merge_ReportWithoutPayments_GivesItsGroupStatus()
        {
            var first = Report("MSG-1", "2026-12-11T08:00:00", "PMT2", "PDNG");
            var rejected = (pain_002_001Manager)XmlDocumentManager.CreateXmlDocumentManager(System.Text.RegularExpressions.Regex.Replace(Pain002,
                "<OrgnlPmtInfAndSts>.*</OrgnlPmtInfAndSts>", string.Empty, System.Text.RegularExpressions.RegexOptions.Singleline)
                .Replace("OBBENIX-10122026-10-22", "MSG-1").Replace("<GrpSts>PART</GrpSts>", "<GrpSts>RJCT</GrpSts>"));

            first.Merge(rejected);

            Assert.Equal(TransactionStatusCode.RJCT, first.GroupInformation.GlobalGrpSts);
        }

        [Fact]
        public void Merge_OtherMessage_IsRefused()
        {
            var first = Report("MSG-1", "2026-12-11T08:00:00", "PMT2", "RJCT");
            var other = Report("MSG-2", "2026-12-11T08:00:00", "PMT2", "RJCT");

            var error = Assert.Throws<ArgumentException>(() => first.Merge(other));
            Assert.Contains("OrgnlMsgId are not equals", error.Message);
        }

        [Fact]
        public void UnknownNamespace_GivesNoManager()
        {
            const string xml = @"<Document xmlns=""urn:example:unknown.001.001.01""><Foo/></Document>";

            Assert.Null(XmlDocumentManager.CreateXmlDocumentManager(xml));
            Assert.Null(XmlDocumentManager.CreateDocumentManager(xml));
        }

        [Fact]
        public void KnownNamespace_BrokenContent_FallsBackToReport()
        {
            const string text = @"<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:pain.002.001.03""><CstmrPmtStsRpt>";

            Assert.ThrowsAny<Exception>(() => XmlDocumentManager.CreateXmlDocumentManager(text));
            var report = Assert.IsType<ReportDocumentManager>(XmlDocumentManager.CreateDocumentManager(text));
            Assert.False(report.IsXML);
            Assert.Equal(text, report.Content);
        }
    }
}
