using System;
using System.Linq;
using Xunit;
using ZALVILIX;
using ZALVILIX.camt;
using ZALVILIX.camt_053_001;

namespace Obbenix.Tests.Iso20022
{
    public class StatementFileTests
    {
        const string Camt053 = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<Document xmlns=""urn:iso:std:iso:20022:tech:xsd:camt.053.001.04"">
  <BkToCstmrStmt>
    <GrpHdr>
      <MsgId>STMT-2026-11</MsgId>
      <CreDtTm>2026-12-01T06:30:00</CreDtTm>
      <MsgPgntn><PgNb>1</PgNb><LastPgInd>true</LastPgInd></MsgPgntn>
    </GrpHdr>
    <Stmt>
      <Id>STMT-1</Id>
      <ElctrncSeqNb>11</ElctrncSeqNb>
      <CreDtTm>2026-12-01T06:30:00</CreDtTm>
      <Acct><Id><IBAN>CH9300762011623852957</IBAN></Id></Acct>
      <Bal>
        <Tp><CdOrPrtry><Cd>OPBD</Cd></CdOrPrtry></Tp>
        <Amt Ccy=""CHF"">1000.00</Amt>
        <CdtDbtInd>CRDT</CdtDbtInd>
        <Dt><Dt>2026-11-01</Dt></Dt>
      </Bal>
      <Bal>
        <Tp><CdOrPrtry><Cd>CLBD</Cd></CdOrPrtry></Tp>
        <Amt Ccy=""CHF"">1245.00</Amt>
        <CdtDbtInd>CRDT</CdtDbtInd>
        <Dt><Dt>2026-11-30</Dt></Dt>
      </Bal>
      <Ntry>
        <Amt Ccy=""CHF"">300.00</Amt>
        <CdtDbtInd>CRDT</CdtDbtInd>
        <Sts>BOOK</Sts>
        <BookgDt><Dt>2026-11-10</Dt></BookgDt>
        <ValDt><Dt>2026-11-11</Dt></ValDt>
        <AcctSvcrRef>BANKREF-1</AcctSvcrRef>
        <BkTxCd><Domn><Cd>PMNT</Cd><Fmly><Cd>RCDT</Cd><SubFmlyCd>VCOM</SubFmlyCd></Fmly></Domn></BkTxCd>
        <NtryDtls>
          <TxDtls>
            <Refs><EndToEndId>E2E-7</EndToEndId></Refs>
            <Amt Ccy=""CHF"">300.00</Amt>
            <CdtDbtInd>CRDT</CdtDbtInd>
            <RltdPties><Dbtr><Nm>Kunde AG</Nm></Dbtr><DbtrAcct><Id><IBAN>CH5604835012345678009</IBAN></Id></DbtrAcct></RltdPties>
            <RmtInf><Strd><CdtrRefInf><Ref>210000000003139471430009017</Ref></CdtrRefInf></Strd></RmtInf>
          </TxDtls>
        </NtryDtls>
      </Ntry>
      <Ntry>
        <Amt Ccy=""CHF"">55.00</Amt>
        <CdtDbtInd>DBIT</CdtDbtInd>
        <Sts>BOOK</Sts>
        <BookgDt><Dt>2026-11-20</Dt></BookgDt>
        <ValDt><Dt>2026-11-20</Dt></ValDt>
        <AcctSvcrRef>BANKREF-2</AcctSvcrRef>
        <Chrgs><Rcrd><Amt Ccy=""CHF"">5.00</Amt><CdtDbtInd>DBIT</CdtDbtInd></Rcrd></Chrgs>
        <AddtlNtryInf>Miete November</AddtlNtryInf>
      </Ntry>
    </Stmt>
  </BkToCstmrStmt>
</Document>";

        [Fact]
        public void Camt053_ReadsStatementEntriesAndBalances()
        {
            var manager = XmlDocumentManager.CreateXmlDocumentManager(Camt053) as camt_053_001Manager;

            Assert.NotNull(manager);
            Assert.Equal("STMT-2026-11", manager.GrpHdr.MsgId);
            Assert.True(manager.GrpHdr.IsLastPage);
            var statement = Assert.Single(manager.Statements);
            Assert.Equal("CH9300762011623852957", statement.IBAN);
            Assert.Equal(11, statement.SequenceNumber);

            Assert.Equal(new[] { "OPBD", "CLBD" }, statement.Balances.Select(b => b.Type));
            Assert.Equal(new[] { 1000.00m, 1245.00m }, statement.Balances.Select(b => b.Amount));
            Assert.Equal(new DateTime(2026, 11, 30), statement.Balances[1].Date);
            Assert.Equal(CreditDebitCode.CRDT, statement.Balances[1].CreditDebitCode);

            Assert.Equal(2, statement.Entries.Count);
            var credit = statement.Entries[0];
            Assert.Equal(300.00m, credit.Amount);
            Assert.Equal(CreditDebitCode.CRDT, credit.CreditDebitCode);
            Assert.Equal(EntryStatus.BOOK, credit.Status);
            Assert.Equal(new DateTime(2026, 11, 11), credit.ValueDate);
            Assert.Equal("VCOM", credit.SubFmlyCd);
            var tx = credit.EntryDetails.Single().TransactionDetails.Single();
            Assert.Equal("E2E-7", tx.EndToEndID);
            Assert.Equal("210000000003139471430009017", tx.Ref);
            Assert.Equal("Kunde AG", tx.RltdPties.Dbtr.Nm);
            Assert.Equal("CH5604835012345678009", tx.RltdPties.DbtrAcct.IBAN);

            var debit = statement.Entries[1];
            Assert.Equal(CreditDebitCode.DBIT, debit.CreditDebitCode);
            Assert.Equal("Miete November", debit.AddtlNtryInf);
            var charge = Assert.Single(debit.Charges);
            Assert.Equal(5.00m, charge.Amount);
            Assert.Equal("camt_053_STMT-2026-11", manager.GetID);
        }

        [Fact]
        public void Camt054_ReadsNotificationWithoutBalances()
        {
            var xml = Camt053.Replace("camt.053.001.04", "camt.054.001.04").Replace("BkToCstmrStmt", "BkToCstmrDbtCdtNtfctn").Replace("Stmt>", "Ntfctn>");

            var manager = Assert.IsType<camt_054_001_04Manager>(XmlDocumentManager.CreateXmlDocumentManager(xml));

            var notification = Assert.Single(manager.Notifications);
            Assert.Equal(2, notification.Entries.Count);
            Assert.Equal(new DateTime(2026, 11, 10), ((ICamtManager)manager).BLevelItems.Single().Entries.Min(e => e.BookingDate));
            Assert.Equal("camt_054_STMT-2026-11", manager.GetID);
        }
    }
}
